/*
 * Looks up its lanes, the player, two audio sources and its own particle system at Start. Each
 * physics step it plays the moan once, when its z comes within 1.5 units behind the player's z or
 * passes it. It plays the lane-switch sound and particles whenever playvfx is true, and snaps its
 * x to xpos.
 */
using UnityEngine;

public class Treyvon : MonoBehaviour
{
    public Transform leftLane;
    public Transform rightLane;
    public Transform centerLane;
    private Transform previous;
    private Transform curruntLane;
    public Transform player;
	public AudioSource snowmanmoan;
	public AudioSource laneswitch;
	public float movementSpeed = 5.0f;
	public ParticleSystem parti;
	public bool playvfx;
	public float xpos;
	private float lastxpost = -0.5f;
    private bool audioplayed = false;


    // Start is called before the first frame update.
    void Start()
    {
		player = GameObject.Find("PlayerController").transform; 
		snowmanmoan = GameObject.Find("Snowman_Audio").GetComponent<AudioSource>();
		laneswitch = GameObject.Find("snowman_lane_shift").GetComponent<AudioSource>();
		rightLane = GameObject.Find("RightLane").GetComponent<Transform>();
        leftLane = GameObject.Find("LeftLane").GetComponent<Transform>();
        centerLane = GameObject.Find("CenterLane").GetComponent<Transform>();
		parti = GetComponent<ParticleSystem>();
        curruntLane = centerLane;
        previous = leftLane;
    }

    // Update is called once per frame.
    void FixedUpdate()
    {
		// audioplayed keeps the moan to a single play even though the distance test stays true on
		// later steps.
		if(  transform.position.z - player.position.z >= -1.5 && audioplayed == false)
            {
				snowmanmoan.Play();   
				audioplayed = true;
			}
		
		if(playvfx == true)
			{
				laneswitch.Play();
				parti.Play();
				// Clearing the flag makes each true setting of playvfx fire the sound and
				// particles once.
				playvfx = false;
			}
		
		// x is overwritten every step, so sideways position comes only from xpos, while y and z
		// are kept.
		transform.position = new Vector3(xpos, transform.position.y, transform.position.z);
   }

}
