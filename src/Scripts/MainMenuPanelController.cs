/*
 * Drives the menu and pause flow. It shows the logo only while GlobalControl.playLogo is false,
 * then sets the flag. Pausing mutes background sound, swaps panels and sets Time.timeScale to 0
 * after a short delay. Resuming runs a three-step countdown timed in real time, because scaled
 * time is stopped while paused. OnApplicationPause sends the app's suspend and return through the
 * same pause and resume paths. Scene buttons set GlobalControl flags before loading GameWorld or
 * the store scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; // Required when Using UI elements
using DG.Tweening; // Required when using Tweens
using UnityEngine.SceneManagement;

public class MainMenuPanelController : MonoBehaviour
{
    public bool isSettingsOpened;

    // Canvases
    public GameObject MainMenuPanel;
    public GameObject SettingsPanel;
    public GameObject GamePlayPanel;
    public GameObject PausePanel;


    // Buttons

    public GameObject sfxButton;
    public GameObject bGButton;
    public GameObject resumebtn;
    public GameObject menubtn;

    public GameObject countdown;
    public GameObject gameManager;

    public GameMode gamemode;
    public GameObject logo;


    public UnityEngine.UI.Button[] animatedButtons;
    public Button StoreButton;

    public Text countdownTxt;

    // Animation Vars
    public AnimationCurve AnimCurveForOtherButtons;
    public AnimationCurve AnimCurveForStoreButton;
    private Transform transf;
    private float AnimStepOtherButtons;
    private float AnimStepStoreButton;
    private float OtherButtonScale;
    private float StoreButtonScale;
    private float currCountdownValue;
    private bool pausedByApp;//the app's pause opened the menu, so only then does its resume count down

    public float speedScale = 0.11f;
    // Start is called before the first frame update
    void Start()
    {
        if(GlobalControl.playLogo == false)
        {
            logo.SetActive(true);
            logo.GetComponent<Animation>().Play("Logo_FadeOut");
            GlobalControl.playLogo = true;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPauseOpenMenu() {

        SoundController soundController =FindObjectOfType<SoundController>();
        soundController.MuteBGSoundOnPause();

        // The panels below switch at once, but time is frozen only after PauseGame's 0.1-second
        // wait ends.
        StartCoroutine(PauseGame());
       
        resumebtn.SetActive(true);
        menubtn.SetActive(true);


        PausePanel.SetActive(true);

        GamePlayPanel.SetActive(false);

        sfxButton.SetActive(true);
        bGButton.SetActive(true);

        gameManager.GetComponent<AndroidBack>().state = 4;

        Debug.Log(GameObject.FindObjectOfType<AudioSource>().mute);

    }
    IEnumerator PauseGame() {

        Debug.Log("coroutineA created");
        // WaitForSeconds counts scaled time, which still runs here because timeScale is set to 0
        // only after this wait.
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0f;
        Debug.Log("pause....");

    }

    public void PauseAfterMute() {

    }


    /// <summary>
    /// Calls both SoundController mute methods in turn, then logs GlobalControl.sfxMute and
    /// GlobalControl.bgMute after each call.
    /// </summary>
    public void SoundStatus() {
        
        SoundController soundController = FindObjectOfType<SoundController>(); 

        soundController.MuteSFXSound();
        Debug.Log(GlobalControl.sfxMute);
        
        soundController.MuteBGMusic();
        Debug.Log(GlobalControl.bgMute);
    }//SoundStatus

   
    public void OnSettings() {
        

        // Toggles the settings panel. Only the opening branch writes the AndroidBack state;
        // closing leaves it as it was.
        if (isSettingsOpened == false)
        {
            isSettingsOpened = true;
            SettingsPanel.SetActive(true);
            gameManager.GetComponent<AndroidBack>().state = 2; 
        }
        else
        {
            isSettingsOpened = false;
            SettingsPanel.SetActive(false);
        }
    }


    public void OnPlayButton()
    {   
        // Play clears onRetry and saves through GlobalSave. Retry instead sets onRetry and restart
        // and loads without saving.
        GameMode.characterdeathCheck = false;
        GlobalControl.onRetry = false;
        GlobalControl.GlobalSave();
        SceneManager.LoadScene("GameWorld");

    }

    public void OnRetryButton()
    {
        GameMode.characterdeathCheck = false;
        GlobalControl.onRetry = true;
        GlobalControl.restart = true;
        SceneManager.LoadScene("GameWorld");

    }

    public void OnResume()

    {   

        countdown.SetActive(true);
        resumebtn.SetActive(false);
        menubtn.SetActive(false);
        sfxButton.SetActive(false);
        bGButton.SetActive(false);

        // The buttons are hidden before the countdown starts, so they cannot be pressed again
        // during the three seconds.
        StartCoroutine(StartCountdown());

    }

    IEnumerator StartCountdown()

    {

         countdownTxt.text = "3";

        // Time.timeScale is 0 here, so a scaled WaitForSeconds would never finish. Each step waits
        // one real second, about three seconds in all.
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));

         countdownTxt.text = "2";
        
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));

         countdownTxt.text = "1";

        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));

        OnCountdown();
    }

    public void OnCountdown()
    {
        countdown.SetActive(false);
        PausePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
        // Restores normal time, undoing the 0 set by PauseGame.
        Time.timeScale = 1f;

        SoundController soundController = FindObjectOfType<SoundController>();
        soundController.MuteSFXSound();
        Debug.Log(GlobalControl.sfxMute + " vsdv");

        soundController.MuteBGMusic();
        Debug.Log(GlobalControl.bgMute + " vsdv");

    }


    public void GoHome()
    {
        GlobalControl.onRetry = false;
        SceneManager.LoadScene("GameWorld");
    }

    public static class CoroutineUtilities
    {
        /// <summary>
        /// Records an end time from realtimeSinceStartup and yields every frame until it passes.
        /// For example, delay 1 at realtime 10.0 keeps yielding until 11.0. The outer loop runs
        /// only once because of the break.
        /// </summary>
        public static IEnumerator WaitForRealTime(float delay)
        {
            while (true)
            {
                float pauseEndTime = Time.realtimeSinceStartup + delay;
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
                break;
            }
        }
    }

   void OnApplicationPause(bool paused){
      // Pauses only on suspend while GameMode.playgameWorld is true and the pause panel is not
      // already showing, so a pause opened by the player is not entered twice. The two
      // GlobalControl calls run before the menu opens.
      if(paused && gameManager.GetComponent<GameMode>().playgameWorld == true && PausePanel.activeInHierarchy == false) 
      {
         pausedByApp = true;
         GlobalControl.CEBatteryDrainage();
         GlobalControl.CEAvgPlayRuntime();
         OnPauseOpenMenu();

      }
      else if (!paused && pausedByApp && gameManager.GetComponent<GameMode>().playgameWorld == true) {
         // On return, the game resumes only if this handler opened the pause. The battery baseline
         // is stored as a percent (batteryLevel 0.8 becomes 80), and the start time is reset
         // before the countdown.
         pausedByApp = false;
         GlobalControl.GCStartBatteryLevel = SystemInfo.batteryLevel * 100;
         GlobalControl.GCStartTime = Time.time;

         OnResume();
      }
   }//OnApplicationPause
    
    
   public void PressStore() {
      GlobalControl.onRetry = false;
      // Loads by build index 5 rather than by scene name, so the build order decides which scene
      // opens.
      SceneManager.LoadScene(5);
   }//PressStore

}
