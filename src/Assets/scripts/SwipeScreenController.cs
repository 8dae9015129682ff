/*
 * Drives an info screen that opens with a swipe. A single-finger vertical drag longer than 15% of
 * the screen height snaps the panel up once and records the swipe in GlobalControl. The redirect
 * button is shown once the panel sits at local y 0. The buttons either return to scene 1 after
 * half a second or open external links, and GlobalControl.GCCloseSSCount is set to 1 on Start and
 * set to 0 on both delayed exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class SwipeScreenController : MonoBehaviour
{

    /// <summary>
    /// Because this field is static, it keeps its value across scene loads, and once it is true
    /// later swipes skip the snap block.
    /// </summary>
    public static bool swipedUp = false;
    private float dragDistance;
    public GameObject companyProfileInfoPanel;
    public GameObject ReDirectButton;
    public GameObject gameDevButton;
    public GameObject arrow;
    private bool isSwipeUp;
    private Vector3 fp;   //First touch position
    private Vector3 lp;   //Last touch position
    public VideoPlayer MMLogoAnimation;
    public Animator bobup;
    public GameObject swipeUpThingy;
    public AnimationCurve animcurve;
    private Transform transf;
    private float step;
    public float speedScale = 2.5f;
    private float objScale;
    public RectTransform panel;
    private Transform cpipTransform;
    //touch
    private Touch touch;
    private VideoPlayer vid;
    public Text transformTraget;
    private bool onDiscord;
    public GameObject infoCredits;

    // Use this for initialization
    void Start()
    {
        // For example, a screen 1920 pixels tall gives a threshold of 288 pixels.
        dragDistance = Screen.height * 15 / 100f; //dragDistance is 15% height of the screen
        cpipTransform = companyProfileInfoPanel.GetComponent<Transform>();
        // This replaces any Animator assigned in the inspector with the panel's own, so the panel
        // object must carry an Animator.
        bobup = companyProfileInfoPanel.GetComponent<Animator>();
        GlobalControl.GCCloseSSCount = 1;
    }

    void FixedUpdate()
    {
        // Touches are ignored for the first two seconds of real time after the application starts.
        if (Time.realtimeSinceStartup > 2f)
        {
            if (Input.touchCount == 1) // user is touching the screen with a single touch
            {
                Touch touch = Input.GetTouch(0); // get the touch
                if (touch.phase == TouchPhase.Began) //check for the first touch
                {
                    fp = touch.position;
                    lp = touch.position;
                    Debug.Log("Swiped UP");
                    isSwipeUp = true;
                }
                if (touch.phase == TouchPhase.Moved && isSwipeUp)
                {
                    lp = touch.position;
                    // The check uses the absolute difference, so a downward drag of the same
                    // length also passes.
                    if (Mathf.Abs(lp.y - fp.y) > dragDistance)//If the vertical movement is greater than the drag distance, its a swipe
                    {

                        if (!swipedUp)
                        {
                            bobup.Play("SnapToTop");
                            arrow.SetActive(false);
                            GlobalControl.CESwipeUpCoutns();
                            swipedUp = true;
                        }

                        // This is an exact float comparison that runs on every Moved event past
                        // the threshold, so the button appears only when the panel's local y is
                        // exactly 0.
                        if (cpipTransform.localPosition.y == 0)
                        {
                            ReDirectButton.SetActive(true);
                        }

                    }
                }
                if (touch.phase == TouchPhase.Ended)//check if the finger is removed from the screen)
                {
                    lp = touch.position;
                    if (Mathf.Abs(lp.y - fp.y) > dragDistance)//If the vertical movement is greater than the drag distance, its a swipe
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yields once per frame until the GameWorld load finishes, and it only runs when started with
    /// StartCoroutine.
    /// </summary>
    IEnumerator LoadAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("GameWorld");
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void GoBackToGame()
    {
        arrow.SetActive(false);
        infoCredits.SetActive(false);
        // Invoke finds loadGame by its name after 0.5 seconds, so renaming that method stops the
        // scene load without any error.
        Invoke("loadGame", 0.5f);
    }

    public void loadGame()
    {
        GlobalControl.GCCloseSSCount = 0;
        // Loads the scene at build index 1, not the GameWorld scene by name.
        SceneManager.LoadScene(1);
    }

    public void OpenDiscordLink()
    {
        arrow.SetActive(false);
        infoCredits.SetActive(false);
        // Here the count is set to 0 before the delay, whereas GoBackToGame sets it later inside
        // loadGame.
        GlobalControl.GCCloseSSCount = 0;
        Invoke("openDiscord", 0.5f);
    }

    public void openDiscord()
    {
        // LoadScene takes effect at the end of the frame, so the lines after it still run.
        SceneManager.LoadScene(1);
        onDiscord = true;
        Application.OpenURL("https://discordapp.com/invite/example");
    }

    public void OpenFacebookLink()
    {
        Application.OpenURL("https://www.facebook.com/PellaLor");
    }

    public void OpenTwitterLink()
    {
        Application.OpenURL("https://twitter.com/pellalor");
    }

    public void DisableGameDevButton()
    {
        gameDevButton.SetActive(false);
    }
}
