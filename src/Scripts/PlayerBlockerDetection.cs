/*
 * Handles the player's trigger contacts. Touching a "Blocker" ends the game through the
 * GameManager's GameMode and, on the first death only, plays two sounds and sends a "BlockerDeath"
 * analytics event with the blocker's name. Touching a "Target" calls steppedOn on it. Start finds
 * the sounds and GameMode by object name, and the box collider can be switched on or off from
 * outside.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBlockerDetection : MonoBehaviour
{
    public AudioSource SantaHitBlocker;
    public AudioSource DeathSound;
    bool Audioplayed = false;
    public GameMode gm;

    void Start()
    {
		SantaHitBlocker = GameObject.Find("SantaHitBlocker").GetComponent<AudioSource>();
		DeathSound = GameObject.Find("Death").GetComponent<AudioSource>();
        gm = GameObject.Find("GameManager").GetComponent<GameMode>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void turnoncollision()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    public void turnoffcollision()
    {
        GetComponent<BoxCollider>().enabled = false;
    }
	
   private void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.CompareTag("Blocker"))
        {
            // GameOver runs on each Blocker contact, before the static flag is checked, which
            // limits only the sounds and analytics to once.
            GameObject.FindGameObjectsWithTag("GameManager")[0].GetComponent<GameMode>().GameOver();
            if (GameMode.characterdeathCheck == false) {
                SantaHitBlocker.Play();
                DeathSound.Play();
                    string collisionEvent = "BlockerDeath";
                    Dictionary<string, object> myDict = new Dictionary<string, object>();
                    myDict.Add("blockername", other.gameObject.name);

                    UnityEngine.Analytics.AnalyticsEvent.Custom(collisionEvent, myDict);
                GameMode.characterdeathCheck = true;
            }
        }
       else if (other.gameObject.CompareTag("Target")){
           other.gameObject.GetComponentInChildren<Target>().steppedOn();
       }
		
    }//OnTrigger
}
