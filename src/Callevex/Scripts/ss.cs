using UnityEngine;

public class ss : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Animator>().Play("test");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
