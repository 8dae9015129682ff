/*
 * Drives an enemy by its z distance to the player. It plays a growl at a random pitch one time and
 * replays Yeti_Attack while in range. When groundhit is set, it bursts snow particles. Two public
 * methods switch its colliders on or off as a group.
 */
using UnityEngine;
public class GoingClubbing : MonoBehaviour
{
    public float movementSpeed = 5f;

    public Transform player;

    public AudioSource woosh;
    public AudioSource growl;
    public AudioSource crusher;

    public Animator Anim;

    private float animend = 4f;
    private bool audioplayed;
    private float Currentanimtime;

    public ParticleSystem snowSmash;

    public bool gs, groundhit;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerController").transform;
        woosh = GameObject.Find("Woosh").GetComponent<AudioSource>();
        growl = GameObject.Find("yeti_growl").GetComponent<AudioSource>();
        crusher = GameObject.Find("crusher").GetComponent<AudioSource>();
        Anim = GetComponent<Animator>();
        // A bool is copied here, so later changes to gameStarted are not seen.
        gs = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameMode>().gameStarted;
        snowSmash = this.gameObject.GetComponentInChildren<ParticleSystem>();
    }
    public void ColissionEnabled()
    {
        // Without arguments, GetComponentsInChildren skips inactive children, so their colliders
        // are left unchanged.
        foreach (BoxCollider bc in GetComponentsInChildren<BoxCollider>())
        {
            bc.enabled = true;
        }
    }

    public void ColissionDisabled()
    {
        foreach (BoxCollider bc in GetComponentsInChildren<BoxCollider>())
        {
            bc.enabled = false;
        }
    }


    
    // Update is called once per frame
    void Update()
    {
       
        if (transform.position.z - player.position.z >= -4.5 && !audioplayed)
        {
            // The float Range includes both ends, so the pitch lies from 0.8 to 1.2.
            growl.pitch = Random.Range(0.8f, 1.2f);
            growl.Play();
            audioplayed = true;
        }

        if (transform.position.z - player.position.z >= -6.5)
        {
            // Play is called every frame while the check holds.
            Anim.Play("Yeti_Attack");

            // groundhit is public and cleared here, so each time other code sets it, one burst
            // plays.
            if (groundhit)
            {
                snowSmash.Play();
                groundhit = false;
            }

        }
    }
    
    
}
