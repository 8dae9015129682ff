/*
 * When its z is no more than 0.75 below the player's z, plays the particle effect, the
 * Sneaker_Attack animation and the sound one time.
 */
using UnityEngine;

public class Sneaker : MonoBehaviour
{
    public float maxDistance = 5f;

    public Transform player;

    Rigidbody rigidbody;
    public AudioSource smf;
    Animation Anim;
    bool audioplayed;

    public ParticleSystem pfx;



    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
        // Every instance uses the AudioSource on the scene object named sneaker.
        smf = GameObject.Find("sneaker").GetComponent<AudioSource>();
        Anim = GetComponent<Animation>();
        // GetComponentInParent checks this object first and then its parents.
        pfx = GetComponentInParent<ParticleSystem>();


    }

    void FixedUpdate()
    {

        if (transform.position.z - player.position.z >= -0.75f)
        {
            if (!audioplayed)
            {
                pfx.Play();
                Anim.Play("Sneaker_Attack");
                smf.Play();
                // The flag limits all three effects, not only the audio.
                audioplayed = true;
            }
               
        }
        }


    

}
