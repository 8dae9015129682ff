/*
 * Makes a reindeer enemy react when the player comes within range along z. It grunts and enters
 * its triggered animation once, starts particles and the gallop sound once, then moves forward
 * each physics step until the tutorial flag is set. Leaving the range stops the gallop sound.
 */
using UnityEngine;

public class Rudolph : MonoBehaviour
{
    Transform player;

    public AudioSource rudeolf;
    public AudioSource gallop;
    public Animator Anim;
    bool audioplayed, charge;
    /// <summary>
    /// Static, so setting it true halts the forward movement of every reindeer at once.
    /// </summary>
    public static bool tutorialDone = false;
    public ParticleSystem part;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;

        rudeolf = GameObject.Find("reindeer_grunt").GetComponent<AudioSource>();
        gallop = GameObject.Find("reindeer_gallop").GetComponent<AudioSource>();
        Anim = GetComponent<Animator>();
        part = GetComponent<ParticleSystem>();
    }

    void FixedUpdate()
    {
            if (transform.position.z - player.position.z >= -4.5)
            {
                if (!audioplayed)
                {
                    rudeolf.Play();
                    audioplayed = true;
                    Anim.Play("Rudeolp_Triggered");
                }


                if (!Anim.GetCurrentAnimatorStateInfo(0).IsName("Rudeolp_Charge"))
                {
                    if (!charge)
                    {
                        part.Play();
                        gallop.Play();
                        charge = true;
                    }

                }

                if (!Anim.GetCurrentAnimatorStateInfo(0).IsName("Rudeolp_Triggered"))
                {
                    if (charge && !tutorialDone)
                    {
                        // Local z step per FixedUpdate; at the default 0.02 s fixed timestep this
                        // is 2.5 units per second.
                        transform.Translate(new Vector3(0, 0, 0.05f));
                    }

                }
            }
            else
            {
                gallop.Stop();
            }
    }


}
