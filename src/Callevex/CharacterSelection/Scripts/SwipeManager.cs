/*
 * Turns keyboard keys and single-finger touches into lane switches, jumps and slams for the active
 * character, playing animation clips, sounds and a trail effect along the way. Update acts only
 * while the game world plays or the tutorial is unfinished, and never during a restart. Each frame
 * it derives inAir from whether the Jump clip is playing, and restarts Run when no tracked clip is
 * playing. A touch records its start point, fires Swiped once a move lasts past 0.1 seconds, and
 * fires it again on release only if no action has run yet. Lane movement itself is passed to the
 * SantaControll component on the same object.
 */
using System;
using System.Linq;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

//script to handle swipe controls

public class SwipeManager : MonoBehaviour
{
	private Vector2 fp;   //first finger position
	private Vector2 lp;   //last finger position
    private float dragDistance;  //minimum distance for a swipe to be registered
    public GameObject activeCharacter;
    public GameObject characterprefab;
    SantaControll controlScript;
	    
    public AudioSource swoosh;
    public AudioSource jumpsfx;
	bool audioplayed;
    public ParticleSystem playertrail;
    private float starttime;
    private float endtime;
    /// <summary>
    /// Keeps the moved phase from firing Swiped more than once per touch.
    /// </summary>
    private bool actiondone;
    /// <summary>
    /// Set by the swipe actions so that the release does not run Swiped again after a move has
    /// already triggered one; cleared when a new touch begins.
    /// </summary>
    private bool didSwipe;
    public int sensitivityLength = 0;
    /// <summary>
    /// Rewritten every Update from the Jump clip's state, so a slam that clears it lasts only until
    /// the next frame.
    /// </summary>
    public bool inAir;
    private bool overrideJump;
    private bool onceperJump;
    public GameMode gameMode;
    Rigidbody playerRB;
    public float fallrate;
    public float jumpSpeed;
    public GameObject Character;
    public Animator anim;
    [SerializeField]
    private bool detectSwipeOnlyAfterRelease;
    [SerializeField]
    private float minDistanceForSwipe = 20f;
	// Use this for initialization
	void Start ()
	{
      
        controlScript = GetComponent<SantaControll>();
        swoosh = GameObject.Find("Woosh").GetComponent<AudioSource>();
        jumpsfx = GameObject.Find("jumpsfx").GetComponent<AudioSource>();
        playertrail = GameObject.Find("trail").GetComponent<ParticleSystem>();
        gameMode = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameMode>();
        playertrail.Play();
        // Integer arithmetic before the float assignment: a height of 1920 and a sensitivity of 5
        // give 9600 / 100 = 96 pixels.
        dragDistance = Screen.height * sensitivityLength / 100;
        playerRB = gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!gameMode.playgameWorld)
        {
            playertrail.Stop();
        }

        // Lets input work during the tutorial even when the game world is not playing.
        if ((gameMode.playgameWorld || !GlobalControl.GCtutorialCompleted) && !GlobalControl.restart)
        {
            activeCharacter = GameMode.s_activeCharacter;
            if(activeCharacter.GetComponent<Animation>().IsPlaying("Jump"))
            {
                inAir = true;
            }
            else
            {
                inAir = false;
                // Falls back to Run only when neither Run, Hit nor LaneSwitch is playing, and
                // resets Hit to normal speed after a slam slowed it to 0.5.
                if(activeCharacter.GetComponent<Animation>().IsPlaying("Run") == false && activeCharacter.GetComponent<Animation>().IsPlaying("Hit") == false && activeCharacter.GetComponent<Animation>().IsPlaying("LaneSwitch") == false)
                {
                    playertrail.Play();
                    activeCharacter.GetComponent<Animation>().Play("Run");
                    activeCharacter.GetComponent<Animation>()["Hit"].speed = 1f;
                }
            }
            // Keyboard keys mirror the touch gestures: X for down, and the arrow keys for left,
            // right and up.
            if (Input.GetKeyUp(KeyCode.X))
            {
                OnSwipeDown();
                playertrail.Play();
            }

            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                OnSwipeleft();
            }
			
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                OnSwipeRight();

            }

            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                playertrail.Stop();
                OnSwipeUp();
            }



            if (Input.GetKeyUp(KeyCode.L))
            {
            }

            // Multi-touch input is ignored entirely.
            if (Input.touchCount == 1) // user is touching the screen with a single touch
            {
                Touch touch = Input.GetTouch(0); // get the touch
                if (touch.phase == TouchPhase.Began) //check for the first touch
                {
                    fp = touch.position;
                    lp = touch.position;
                    starttime = Time.time;
                    didSwipe = false;
                    actiondone = false;//a touch the system cancelled never ended
                }
                else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
                {
                    endtime = Time.time;
                    // Touch began at 2.00 s: a move at 2.05 s is ignored, while a move at 2.15 s
                    // fires Swiped with the current position.
                    if (endtime - starttime > 0.1 && !actiondone)
                    {
                        lp = touch.position;
                        Swiped();
                        actiondone = true;
                    }
                }
                else if (touch.phase == TouchPhase.Ended)
                { //check if the finger is removed from the screen
                    lp = touch.position;  //last touch position
                    actiondone = false;
                    // A short touch that never moved far enough still reaches Swiped here and
                    // becomes a tap.
                    if (!didSwipe)
                    {
                        Swiped();
					}
				}
			}
        }

    }

    private void Swiped()
    {
        // Example: fp (100,100) and lp (130,110) give dx 30 > 20, so it is a swipe; 30 > 10 makes
        // it horizontal, and a larger x makes it right.
        if (Mathf.Abs(lp.x - fp.x) > minDistanceForSwipe || Mathf.Abs(lp.y - fp.y) > minDistanceForSwipe)//It's a swipe
        {
            if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) //horizontal movement is greater than vertical movement
            {
                if (lp.x > fp.x)//right swipe
                {
                    OnSwipeRight();

                }
                else
                {//left swipe
                    OnSwipeleft();
                }
            }
            else
            {
                if (lp.y > fp.y)//Up swipe
                {

                    OnSwipeUp();
                }
                else
                {//Down swipe
                    OnSwipeDown();
                }
            }

        }
        else
        {//Tap
            OnTap();
        }
    }

    void OnSwipeRight()
    {
        controlScript.MovePlayerRight();
        swoosh.Play();
        // The lane-switch clip is skipped in the air and for clones of the third playable
        // character, and it plays on the child named CharacterPrefab.
        if (!inAir && activeCharacter.name != gameMode.playerCharacters[2].name + "(Clone)")
        {
            transform.Find("CharacterPrefab").GetComponent<Animation>().Play("LaneSwitch");
        }
        didSwipe = true;
    }
    void OnSwipeleft()
    {
        controlScript.MovePlayerLeft();
        swoosh.Play();

        if (!inAir && activeCharacter.name != gameMode.playerCharacters[2].name + "(Clone)")
        {
            transform.Find("CharacterPrefab").GetComponent<Animation>().Play("LaneSwitch_Left");
        }
        didSwipe = true;
    }

    void OnSwipeUp()
    {
        // Jump is requested even in the air, but the sound, trail stop and didSwipe happen only
        // from the ground.
        activeCharacter.GetComponent<Animation>().Play("Jump");
        if (inAir == false)
        {
            jumpsfx.Play();
            
            activeCharacter.GetComponent<Animation>().Play("Jump");

            didSwipe = true;
            playertrail.Stop();
        }

    }
    void OnSwipeDown()
    {
        // Mid-air, it cross-fades to Hit at half speed and clears inAir; on the ground it plays
        // Hit at its current speed.
        if (inAir == true)
        {
            activeCharacter.GetComponent<Animation>().CrossFade("Hit", 0.1f); 
			activeCharacter.GetComponent<Animation>()["Hit"].speed = 0.5f;
            inAir = false;
            didSwipe = true;
            playertrail.Play();
        }
        else
        {
            activeCharacter.GetComponent<Animation>().Play("Hit");
            didSwipe = true;
        }
    }
    public void delayedHit()
    {
    }
    
    /// <summary>
    /// Taps behave exactly like a downward swipe.
    /// </summary>
    public void OnTap()
    {
        if (inAir == true)
        {
            activeCharacter.GetComponent<Animation>().CrossFade("Hit", 0.1f);
            activeCharacter.GetComponent<Animation>()["Hit"].speed = 0.5f;
            inAir = false;
            didSwipe = true;
            playertrail.Play();
        }
        else
        {
            activeCharacter.GetComponent<Animation>().Play("Hit");
            didSwipe = true;
        }
    }
	
	private void OnCollisionEnter(Collision collision) {

	}

	public static event Action<SwipeData> OnSwipe = delegate { };
}
