/*
 * Once the player comes within reach along z, plays the SleighBomb animation and particles one
 * time, and spawns the slay prefab as a child of this object.
 */
using UnityEngine;

public class ExplodeintoSleigh : MonoBehaviour
{
    public GameObject slay;
    // Start is called before the first frame update
    public Transform player;

    private bool fired;
    private ParticleSystem parti;
    public Animator Anim;
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
        Anim = GetComponentInChildren<Animator>();
        parti = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // For example, this object at z 10 and the player at z 11 gives -1, which passes.
        if (transform.position.z - player.position.z >= -2)
        {
            if (!fired)
            {
                Anim.Play("SleighBomb");
                parti.Play();
                explodesleigh();
                // fired keeps the effects to one time per instance.
                fired = true;
            }

        }
    }

    public void explodesleigh()
    {
        Instantiate(slay, this.transform);
    }
}
