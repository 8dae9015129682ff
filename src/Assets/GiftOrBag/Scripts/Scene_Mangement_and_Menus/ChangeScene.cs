/*
 * Hides the menu canvas and starts play through the GameMode on the tagged GameManager object, or
 * reloads the GameWorld scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChangeScene : MonoBehaviour
{
    public GameObject canvas;

    [SerializeField] GameObject gm;

    public void Change()
    {
        
            canvas.SetActive(false);
            // The tag lookup runs on every call and overwrites gm, so a value set in the Inspector
            // is replaced here.
            gm = GameObject.FindGameObjectWithTag("GameManager");
            gm.GetComponent<GameMode>().gameStarted = true;
            gm.GetComponent<GameMode>().playgameWorld = true;
            gm.GetComponent<GameMode>().SpawnCharacter();
            PlayerPrefs.SetInt("MainMenu",0);
            
    }

    public void Menu()
    {
        SceneManager.LoadScene("Scenes/GameWorld");
    }


   
}
