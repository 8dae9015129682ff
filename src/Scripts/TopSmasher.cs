/*
 * Once the object's z is no more than 0.45 units behind the player's z, it drops 0.25 units per
 * physics step while y is above 0. When y reaches 0 or below, it plays the crush sound once.
 */
using UnityEngine;

public class TopSmasher : MonoBehaviour
    {
        public Transform player; 
        public AudioSource crushsound;
        public float maxDistance = 5.0f;
        private bool audioplayed = false;
    
        void Start()
        {
    		player = GameObject.Find("PlayerController").transform; 
    		crushsound = GameObject.Find("crusher").GetComponent<AudioSource>();
        }

        void FixedUpdate()
        {
    		if ((Vector3.Distance(player.position, transform.position) < maxDistance))
    		{
    		}	
            if( transform.position.z - player.position.z >= -0.45f)
            {
			   if (transform.position.y > 0)
			   {
				// Moves in local space. Starting from y = 1 it lands in four steps; from y = 0.3
				// it goes to 0.05 and then to -0.2.
				transform.Translate(new Vector3(0,-0.25f,0));
			   }

			   if (transform.position.y <= 0 && audioplayed == false)
			   {
				crushsound.Play();
                   audioplayed = true;
			   }
	      }
		}
    }
