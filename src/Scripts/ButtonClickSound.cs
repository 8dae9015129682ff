/*
 * Plays the AudioSource on this GameObject and logs the component found.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonClickSound : MonoBehaviour
{
    public void PlayButtonClickSound(){
        GetComponent<AudioSource>().Play();
        Debug.Log("..............." + GetComponent<AudioSource>());


    }
}//class
