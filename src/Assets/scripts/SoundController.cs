/*
 * Copies the global mute flags from GlobalControl onto a set of effect sources and one background
 * music source. It does this once in Awake and again whenever a public method is called, and it
 * can also silence everything for a pause.
 */
using UnityEngine;
using UnityEngine.UI;

//overall sound controller
public class SoundController : MonoBehaviour
{
    public AudioSource[] sfxSound;
    public AudioSource bagroundMusic;
    public bool sfxMute;

    // Use this for initialization
    void Awake()
    {
        MuteSFXSound();
        MuteBGMusic();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MuteSFXSound()
    {
        if (GlobalControl.sfxMute == true)
        {
            // The effect sources all share one flag, and each source's mute is set to match it.
            for (int i = 0; i < sfxSound.Length; i++)
            {
                sfxSound[i].mute = true;
            }
        }
        else if (GlobalControl.sfxMute == false)
        {
            for (int i = 0; i < sfxSound.Length; i++)
            {
                sfxSound[i].mute = false;
            }
        }
    }

    public void MuteBGMusic()
    {
        // Volume is set to 0 or 1 along with mute, so unmuting the music also brings it back to
        // full volume.
        if (GlobalControl.bgMute == true)
        {
            bagroundMusic.mute = true;
            bagroundMusic.volume = 0;
        }
        else if (GlobalControl.bgMute == false)
        {
            bagroundMusic.mute = false;
            bagroundMusic.volume = 1;
        }
    }

    //mute both music on game paused
    public void MuteBGSoundOnPause()
    {
        // This leaves the GlobalControl flags unchanged, so a later call to MuteSFXSound or
        // MuteBGMusic puts the saved settings back.
        bagroundMusic.mute = true;
        for (int i = 0; i < sfxSound.Length; i++)
        {
            sfxSound[i].mute = true;
        }
    }
}
