/*
 * Drags a row of character slots sideways while the mouse button is held, and on release snaps to
 * a slot and stores its index under "CharacterSelected" in PlayerPrefs. Slots sit at x = index *
 * -0.8 (0, -0.8, -1.6).
 */
using UnityEngine;

public class SwipeForth : MonoBehaviour {
	
	public GameObject[] CharacterPrefabs;
	public int index;
	private Vector3 position;
	
	// Use this for initialization            
	void Start () {
		index = 0;
		position = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
		CheckDirectionAndSwipe ();
		if (Input.GetMouseButton (0) == false) {
			// Snap window for the current index: for index 1, an x inside (-1.6, 0) snaps to -0.8
			// and stores 1.
			if (gameObject.transform.localPosition.x < ((index - 1) * -0.8f)) {
				if (gameObject.transform.localPosition.x > ((index + 1) * -0.8f)) {
					PlayerPrefs.SetInt ("CharacterSelected", index);
					gameObject.transform.localPosition = new Vector3 (index * -0.8f, position.y, position.z);
				}
			}
			
			// These checks run in order and each later match overwrites index, so the last
			// threshold passed wins; they also test the starting x saved in Start.
			if (gameObject.transform.localPosition.x < 0.8f && position.x > -0.8f) {
				index = 0;
			}
			
			if (gameObject.transform.localPosition.x < 0f && position.x > -1.6f) {
				index = 1;
				
			}
			
			if (gameObject.transform.localPosition.x < -0.8f && position.x > -2.4f) {
				index = 2;
				
			}
		}
				
	}
	
	public void CheckDirectionAndSwipe()
	{
		if (Input.GetMouseButton (0)) {
			if(Input.GetAxis("Mouse X") > 0)
			{
				// Limits are checked before moving, so one frame's step can carry x slightly past
				// 0.2 or -2.
				if(gameObject.transform.localPosition.x <0.2)          //define your limits in X coordinates for right here
				{  
					transform.Translate((Input.GetAxis("Mouse X") * 10) * Time.deltaTime, 0, 0);
				}
			}
			if(Input.GetAxis("Mouse X") < 0)
			{
				if(gameObject.transform.localPosition.x > -2f)     //define your limits in X coordinates for left here
				{ 
					transform.Translate((Input.GetAxis("Mouse X") * 10) * Time.deltaTime, 0, 0);
				} 
			}
		}
		
	}
}
