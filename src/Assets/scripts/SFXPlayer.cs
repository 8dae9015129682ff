/*
 * Holds one inspector-assigned audio source for each game sound and gives each sound a public
 * method that plays it, so other scripts or UI events can trigger that effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//sound effect Player
public class SFXPlayer : MonoBehaviour
{
    /// <summary>
    /// Every field must be assigned in the inspector, because its play method calls Play on it
    /// directly.
    /// </summary>
    public AudioSource sneaker;
    public AudioSource elf;
    public AudioSource crusher;
    public AudioSource sinisterSnowman;
    public AudioSource santahitsblocker;
    public AudioSource jump;
    public AudioSource swoosh;
    public AudioSource death;

    public void playsneaker()
    {
        sneaker.Play();
    }

    public void playelf()
    {
        elf.Play();
    }

    public void playcrusher()
    {
        crusher.Play();
    }

    public void playsinisterSnowman()
    {
        sinisterSnowman.Play();
    }

    public void playsantahitsblocker()
    {
        santahitsblocker.Play();
    }

    public void playjump()
    {
        jump.Play();
    }

    public void playswoosh()
    {
        swoosh.Play();
    }

    public void playdeath()
    {
        death.Play();
    }

}
