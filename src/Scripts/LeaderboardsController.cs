using UnityEngine;
using UnityEngine.SceneManagement;

public class LeaderboardsController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Always reloads the GameWorld scene by name, so that scene must be in the build settings.
    /// </summary>
    public void OnBackButton() {
        SceneManager.LoadScene("GameWorld");
    }//OnBack
}
