/*
 * Drives a penguin enemy that quacks once when the player comes near, plays its hit animation once
 * the player is past it, and spawns a projectile when shoot is called. The player, both sounds and
 * the particle system are found by scene name in Start, so those objects must already exist in the
 * scene.
 */
using UnityEngine;

public class MGP : MonoBehaviour
{
    public float maxDistance = 5f;

    public Transform player;

    Rigidbody rigidbody;

    public GameObject projectile;

    public AudioSource shot;
    public AudioSource quack;
    /// <summary>
    /// Each flag latches a one-shot event, so Update triggers it at most once per instance.
    /// </summary>
    bool fired, audioplayed;

    Animator Anim;
    private ParticleSystem pfx;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
        Anim = GetComponent<Animator>();
        quack = GameObject.Find("penguinsquack").GetComponent<AudioSource>();
        shot = GameObject.Find("PenguinShot").GetComponent<AudioSource>();
        pfx = GetComponentInChildren<ParticleSystem>();
        Anim.Play("MGP", 0, UnityEngine.Random.Range(0.0f, 1.5f));

    }

    // Update is called once per frame
    void Update()
    {
        // Example: a penguin at z 10 and a player at z 12 give -2, which is within range, and
        // since 10 < 12 MGP_Hit also starts. A player at z 14 gives -4, and nothing happens.
        if (transform.position.z - player.position.z >= -3.5)
        {
          
            if (!audioplayed) {
                quack.Play();
                audioplayed = true;
            }

         
            if (transform.position.z < player.transform.position.z)
            {
                if (!fired) { Anim.Play("MGP_Hit"); fired = true; }
               
            }
        }
    }
    public void shoot()
    {
        pfx.Play();
        shot.Play();
        Instantiate(projectile, new Vector3(transform.position.x + 0.2f, transform.position.y + 0.4f, transform.position.z + 1f), Quaternion.identity);
        
    }
}
