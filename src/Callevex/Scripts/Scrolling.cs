using UnityEngine;

public class Scrolling : MonoBehaviour {

    Rigidbody rb;
    GameObject gm;
	// Use this for initialization
	void Start ()
    {
        gm = GameObject.FindGameObjectWithTag("GameManager");
        rb = GetComponent<Rigidbody>();
        rb.velocity = new Vector2(gm.GetComponent<GameMode>().Scrollspeed, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Scrollspeed is re-read every frame so changes apply at once. The Vector2 becomes a
        // Vector3 with z 0, which zeroes y and z motion.
        rb.velocity = new Vector2(gm.GetComponent<GameMode>().Scrollspeed, 0);

	}
}
