/*
 * Controls one elf enemy. It starts its idle loop at a random point. Once it is no more than 5.5
 * units behind the player in z, it plays its turn once, then steps toward negative z after the
 * tutorial is done. It dies through Kill, steppedOn, or touching a "Blocker", each playing the
 * death animation and destroying the object after a delay.
 */
using UnityEngine;
using DG.Tweening;

public class Target : MonoBehaviour {
    public Transform player;
	public AudioSource elfchuckle;
	public AudioSource smash;
	int elfsqueakcheck;
	public AudioSource squish;
    public Animator Anim;
    public Animation AnimationPlaying;
    ParticleSystem splattersfx;
    ParticleSystem.MainModule settings;
    public CameraShake cameraShake;
    Camera mainCam;
    private bool audioplayed;
    public float rotationspeed;
    private bool turned;
    private bool running;
    private bool isdead;
    void Start()
    { 
        player = GameObject.Find("PlayerController").transform;
        elfchuckle = GameObject.Find("ElfChuckle").GetComponent<AudioSource>();
        smash = GameObject.Find("ElfSmash").GetComponent<AudioSource>();
        squish = GameObject.Find("ElfSquish_2").GetComponent<AudioSource>();
        splattersfx = GetComponent<ParticleSystem>();
        settings = splattersfx.main;
        // Two integer rolls of 1 to 6 each, so the sum is 2 to 12.
        elfsqueakcheck = Random.Range(1, 7) + Random.Range(1, 7);
        Anim = GetComponent<Animator>();
        // A random normalized start time keeps elves from idling in step.
        Anim.Play("Elf_Idle", 0, Random.Range(0, 1.5f));
        smash.volume = 0.5f;
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        if (transform.position.z - player.position.z >= -5.5)
        {
            // audioplayed guards the turn animation so it starts only once.
            if (!audioplayed)
            {
                Anim.Play("Elf_Turn");
                audioplayed = true;
            }

            if (!Anim.GetCurrentAnimatorStateInfo(0).IsName("Elf_Run") && !running)
            {
                running = true;
            }
			// Movement waits until the turn animation is no longer the current state, so the elf
			// does not slide while turning.
			if (!Anim.GetCurrentAnimatorStateInfo(0).IsName("Elf_Turn") && running)
			{
                if (transform.position.z >= -5 && !isdead && GlobalControl.GCtutorialCompleted)
                {
                    // Moves 0.01 per physics step until z reaches -5.
                    transform.position += new Vector3(0, 0, -0.01f);
                }
			}
        }
    }

    public void Kill()
    {
        // isdead keeps a repeat Kill from replaying sound, effects or the kill count.
        if (!isdead)
        {
            smash.pitch = Random.Range(0.8f, 1.2f);
            smash.Play();
            Anim.Play("Elf_Death");
            splattersfx.Play();
            GameMode.AddKill();
            isdead = true;
            // Disabling the collider stops further hits on the dying elf.
            transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            // The method is invoked by name, so renaming selfdestruct breaks every delayed destroy
            // here.
            Invoke("selfdestruct", 0.2f);
        }
        // The camera shake is outside the isdead check and runs on every Kill call.
        StartCoroutine(Camera.main.GetComponent<CameraShake>().Shake(.15f, 1f));
    }


	public void selfdestruct()
	{
		Destroy (transform.gameObject);
	}

    public void steppedOn()
    {
        Anim.Play("Elf_Death");
        squish.Play();
        isdead = true;

        transform.gameObject.GetComponent<BoxCollider>().enabled = false;
        // The longer delay lets the squish death play out.
        Invoke("selfdestruct", 0.8f);
    }

	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.CompareTag ("Blocker")) {
            splattersfx.Play();
            Anim.Play("Elf_Death");
            Invoke("selfdestruct", 0.2f);
        }
    }


}
