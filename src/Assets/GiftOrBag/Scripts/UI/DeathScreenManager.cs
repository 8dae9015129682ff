using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeathScreenManager : MonoBehaviour
{

    int killcount;

    public Text deathscreenScorelable;
    // Start is called before the first frame update
    public void Ondeathscreenon()
    {
        killcount = GameMode.killCount;
        deathscreenScorelable.text = "" + killcount;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public  void TryAgain()
    {
        SceneManager.LoadScene("GameWorld");
        GameMode.RestartGame();
        
    }
}
