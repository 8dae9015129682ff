/*
 * Runs one play session of an endless-runner scene. Start reads saved state from the static
 * GlobalControl, then either starts the tutorial character or spawns the chosen character and a
 * first pattern. Each FixedUpdate pushes every "Moving" object along z, and replaces any pattern
 * that passes z 10 with a new one picked by score. A death goes GameOver, then GameOverLogic half
 * a second later, which offers a continue (rewarded ad or presents), may show an ad, and always
 * ends in HighScoreCheck. The flags playgameWorld, onContinue and coroute, plus the stored
 * coroutine, tie these callbacks and coroutines together.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMode : MonoBehaviour
{
    private GameMode m_Instance;

    public GameObject[] movableObject;
    private GlobalControl globalControl;


    /// <summary>
    /// Set true by restartTutorial just before the scene reloads; Start and OnContinuePanel set it
    /// back to false.
    /// </summary>
    public static bool characterdeathCheck;

    public float Scrollspeed = -1.5f;
    /// <summary>
    /// Bounds of the pattern-index bands SpawnNew draws from. Random.Range with ints excludes the
    /// max, so the defaults pick indexes 0-4, 5-9, 10-14, 15-19 and 20-24, and patterns needs at
    /// least insanemax entries.
    /// </summary>
    public int veasymin;
    public int veasymax = 5;
    public int easymin = 5;
    public int easymax = 10;
    public int mediummin = 10;
    public int mediummax = 15;
    public int hardmin = 15;
    public int hardmax = 20;
    public int insanemin = 20;
    public int insanemax = 25;

    /// <summary>
    /// A death at or below rewardVideoScoreCap, or a declined continue, tries to show an ad with
    /// probability skippableWeight. IntOrSkipWeight then splits that chance between the skippable
    /// and the interstitial placement.
    /// </summary>
    public float skippableWeight = 0.8f;
    public float IntOrSkipWeight = 0.5f;
    /// <summary>
    /// Only runs whose killCount is strictly above this cap get the continue offer; with 20, a
    /// score of 21 qualifies and 20 does not.
    /// </summary>
    public int rewardVideoScoreCap = 20;
    public float speed;
    public List<GameObject> patterns;
    public Transform spawnPoint;
    public Transform spawnFirstRun;
    public GameObject firstTile;
    private bool firstRun;
    public AdManager GCAdManager = new AdManager();

    /// <summary>
    /// The current run's score, static so AddKill can reach it. ActivateDeathPanel and RestartGame
    /// reset it to 0.
    /// </summary>
    public static int killCount;
    public Text ui_Killcount;
    /// <summary>
    /// Static copies of the score and present texts, filled in Start, so the static AddKill can
    /// update the UI.
    /// </summary>
    public static Text s_killcount;
    public Text GPCurrentScore;
    private static Text s_GPCurrentScore;
    float interval = 30F;
    int HighScore;
    private bool syncFlag1;

    public Text newTop;
    public Text GPnewTop;
    public List<GameObject> playerCharacters;
    public GameObject activeCharacter;
    public static GameObject s_activeCharacter;
    public GameObject playerController;
    private SwipeManager swipeManager;
    public bool gameStarted;
    public bool hasbroughtAdRemove;

    [SerializeField]private GameObject continuePanel;
    [SerializeField]private GameObject deathPanel;
    [SerializeField]private GameObject GamePlayPanel;
    [SerializeField] public Button characterpanelButton;

    public Animator watchAd;

    public Text EndScoreText;
    private bool animPlaying;

    private IEnumerator coroutine;
    public bool playgameWorld;

    public Button BonusButton;
    public GameObject presentsAdBar;
    public GameObject OverallPresentScoreDS;
    private Animator OPSDS;
    public Text TotalPresentsText;
    public Text TotalPresentsTextGP;
    public Text TotalPresentsTextCS;
    public static Text tptGP;
    public static Text tpt;
    public GameObject HighScorePanel;
    public GameObject TuteRewardPanel;
    public GameObject DuplicateCharlReward;

    public Text highScoreText;
    public int tempHighScore;
    bool isHighScore;
    private GameObject[] blockersInrage;

    /// <summary>
    /// True after the player takes a continue; the next death then skips every offer and goes
    /// straight to HighScoreCheck. waitForAd also reads it to decide whether to end the run.
    /// </summary>
    bool onContinue = false;
    public float continueWeight;

    public Text countDownForAd;
    /// <summary>
    /// Set by WatchRewardedAD so the waitForAd countdown breaks out at its next tick.
    /// </summary>
    public bool coroute = false;

    public Button paywithpresentsButton;
    public Transform PlayerSpawn;
    public float gameSpeed;
    public bool isDead;
    public GameObject CountdownPausePanel;
    public Text countdownTxt;
    public GameObject CharacterCanvas;

    public GameObject TutorialPat;
    public int paytoContinueAmount;
    private bool paidWithPresents;
    private bool bonusFlag;
    private bool firstTimePlaying;
    /// <summary>
    /// SpawnNew shifts the last pick into SpawnPatternIndex before storing the new pick in SPITemp,
    /// so together they hold the previous and current pattern indexes.
    /// </summary>
    public int SpawnPatternIndex;
    public int SPITemp;
    private float startTime;

    public GameMode Instance
    {
        get { return m_Instance; }
    }

    public void StartGame()
    {
        playgameWorld = false;
    }

    // Use this for initialization
    void Start()
    {
        // firstRun makes the first SpawnNew call also place firstTile.
        firstRun = true;
        presentsAdBar.SetActive(true);
        hasbroughtAdRemove = GlobalControl.hasbroughtAdRemove;
        bonusFlag = false;
        var gameControllerObj = GameObject.FindGameObjectsWithTag("gameController");
        // Takes the first object tagged gameController; the scene needs at least one, or indexing
        // fails.
        globalControl = gameControllerObj[0].GetComponent<GlobalControl>();
        var soundController = FindObjectOfType<SoundController>();
        soundController.MuteSFXSound();
        soundController.MuteBGMusic();
        // Time.timeScale is global and survives scene reloads, and OnContinuePanel sets it to 0,
        // so it is reset here.
        Time.timeScale = 1;
        playgameWorld = false;
        swipeManager = playerController.GetComponent<SwipeManager>();
        swipeManager.enabled = true;
        s_killcount = ui_Killcount; //static so it is accessible across screens
        s_GPCurrentScore = GPCurrentScore;
        tpt = TotalPresentsText; //reps total presents
        TotalPresentsText.text = string.Empty + GlobalControl.GCpresents;
        tptGP = TotalPresentsTextGP;
        TotalPresentsTextGP.text = string.Empty + GlobalControl.GCpresents;
        TotalPresentsTextCS.text = string.Empty + GlobalControl.GCpresents;
        // On a retry, character selection is skipped. In the non-tutorial branch,
        // GlobalControl.restart is raised so the next FixedUpdate spawns the selected character.
        if (GlobalControl.onRetry)
        {
            CharacterCanvas.SetActive(false);
            GamePlayPanel.SetActive(true);
        }
        characterdeathCheck = false;
        if (!GlobalControl.GCtutorialCompleted)
        {
            CharacterCanvas.SetActive(false);
            PlayTutorial();
        }
        else
        {
            if (GlobalControl.onRetry)
            {
                CharacterCanvas.SetActive(false);
                playgameWorld = true;
                GlobalControl.restart = true;
            }
            var player = GameObject.FindGameObjectWithTag("Player");
            var collisionController = player.GetComponent<SwipeManager>();
            collisionController.enabled = true;

            s_activeCharacter = activeCharacter;
            // Outside the tutorial the tutorial pattern is removed, and a regular pattern is
            // spawned instead.
            Destroy(TutorialPat);
            SpawnNew();
        }

    }

    void FixedUpdate()
    {
        // The restart request is consumed once: one character spawns, then the flag clears.
        if (GlobalControl.restart)
        {
            SpawnCharacter();
            GlobalControl.restart = false;
        }
        // Re-queried every fixed step so patterns spawned since the last step are moved too.
        movableObject = GameObject.FindGameObjectsWithTag("Moving");
        if (playgameWorld == true)
        {
            for (int i = 0; i < movableObject.Length; i++)
            {
                // Moves along local z by 0.1 × speed × deltaTime, and deltaTime inside FixedUpdate
                // is the fixed step. With speed 50 and a 0.02 step, that is 0.1 units per step.
                movableObject[i].transform.Translate(0.0f, 0.0f, 0.1f * (speed * Time.deltaTime));
                if (movableObject[i].transform.position.z >= 10) GlobalControl.GCtutorialCompleted = true; //the tutorial ends with its pattern

                if (movableObject[i].transform.position.z >= 10 && GlobalControl.GCtutorialCompleted == true)//End of Pattern Destroy and Spawn New
                {
                    Destroy(movableObject[i]);
                    SpawnNew();
                }

            }
        }

        // "New Top" is written for one fixed step; the step after writes "Top" plus GChighscore,
        // which HighScoreCheck has already raised.
        if (isHighScore)
        {
            newTop.text = "New Top";
            GPnewTop.text = "New Top";
            isHighScore = false;
        }
        else
        {
            newTop.text = "Top " + GlobalControl.GChighscore;
            GPnewTop.text = "Top " + GlobalControl.GChighscore;
        }
        //deathpanel stuff
        if (isDead)
        {
            playgameWorld = false;
        }
    }

    public void PlayTutorial()
    {
        playgameWorld = true;
        // The tutorial always uses the character at index 0.
        activeCharacter = Instantiate(playerCharacters[0], PlayerSpawn);
        s_activeCharacter = activeCharacter;

    }
    public void SpawnCharacter()
    {
        activeCharacter = Instantiate(playerCharacters[globalControl.GetActiveCharacterindex()], PlayerSpawn);
        s_activeCharacter = activeCharacter;
    }
    /// <summary>
    /// Unlike the parameterless overload, this one leaves s_activeCharacter unchanged.
    /// </summary>
    public void SpawnCharacter(int pos)
    {
        activeCharacter = Instantiate(playerCharacters[pos], PlayerSpawn);
    }


    /// <summary>
    /// Picks the difficulty band from killCount: under 5 very easy, 5-19 easy, 20-29 medium, 30-49
    /// hard, 50-199 insane, 200 and up anything from easymin to insanemax-1. For example, killCount
    /// 25 with the defaults instantiates a pattern from indexes 10-14 under spawnPoint.
    /// </summary>
    public void SpawnNew()
    {
        if (killCount < 5)
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(veasymin, veasymax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        

        else if(killCount < 20)
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(easymin, easymax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        else if (killCount < 30 )
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(mediummin, mediummax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        else if (killCount < 50)
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(hardmin, hardmax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        else if (killCount < 200)
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(insanemin, insanemax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        //More than 200 random 
        else if (killCount >= 200)
        {
            SpawnPatternIndex = SPITemp;
            int ind = Random.Range(easymin, insanemax);
            SPITemp = ind;
            GameObject pat = patterns[ind];
            Instantiate(pat, spawnPoint);
        }
        if (firstRun)
        {
            Instantiate(firstTile, spawnFirstRun);
            firstRun = false;
        }
    }

    /// <summary>
    /// Hides the character, plays the death flash and particles, and stops movement. Invoke calls
    /// the follow-up by its method name after 0.5 seconds, so renaming either target breaks it
    /// silently.
    /// </summary>
    public void GameOver()
    {
        activeCharacter.SetActive(false);


        GameObject.Find("DeathFlash").GetComponent<Animation>().Play("FlashofDeath");
        playerController.GetComponent<ParticleSystem>().Play();
        playgameWorld = false;
        if (GlobalControl.GCtutorialCompleted)
        {
            Invoke("GameOverLogic", 0.5F);

        }
        else
        {
            Invoke("restartTutorial", 0.5F);
        }

    }

    public void restartTutorial()
    {
        characterdeathCheck = true;
        // Reloads the active scene, restarting the tutorial from Start; static fields such as
        // killCount keep their values across the load.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Saves the score through GlobalControl, then chooses the end path: a second death after a
    /// continue goes straight to HighScoreCheck, and a score above the cap opens the continue
    /// offer. Otherwise an ad is rolled for. For example, with score 12 there is an 80% chance an
    /// ad is tried; if none can start, HighScoreCheck runs at once, else SkipAdHandler runs it.
    /// </summary>
    public void GameOverLogic()
    {
        GlobalControl.updateScore(killCount);
        playgameWorld = false;
        gameObject.GetComponent<AndroidBack>().state = 3;

        if (onContinue)
        {
            HighScoreCheck();

        }
        else
        if (killCount > rewardVideoScoreCap)
        {
            OnContinuePanel();
               
        }
        else
        {
            if (UnityEngine.Random.value < skippableWeight)
            {
                bool showAd=false;
                if (UnityEngine.Random.value > IntOrSkipWeight)
                    showAd = ShowSkipAd();
                else
                    showAd=InterstitialAd();

                if (showAd == false)
                    HighScoreCheck();
            }
            else
            {
                HighScoreCheck();
            }

        }
    }

    /// <summary>
    /// Static so pickups can call it without a reference. It needs Start to have run first, since
    /// it writes through the static Text fields set there.
    /// </summary>
    public static void AddKill()
    {
        killCount++;
        s_killcount.text = string.Empty + killCount;
        s_GPCurrentScore.text = string.Empty + killCount;
        GlobalControl.GCpresents++;
        tpt.text = string.Empty + GlobalControl.GCpresents;
        tptGP.text = string.Empty + GlobalControl.GCpresents;

    }

    /// <summary>
    /// Reached from a finished rewarded ad or from PayWithPresents.
    /// </summary>
    public void Continue()
    {
        onContinue = true;
        continuePanel.SetActive(false);
        CountdownPausePanel.SetActive(true);
        StartCoroutine(StartCountdown());
    }

    /// <summary>
    /// Uses real-time waits because OnContinuePanel set timeScale to 0, so scaled waits would not
    /// advance. After about three seconds it resumes movement, shows the character again, and
    /// removes every Blocker whose z exceeds -7.5 before restoring time.
    /// </summary>
    IEnumerator StartCountdown()
    {


        countdownTxt.text = "3";
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.0f));
        countdownTxt.text = "2";
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.0f));
        countdownTxt.text = "1";
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.0f));
        playgameWorld = true;
        activeCharacter.SetActive(true);
        blockersInrage = GameObject.FindGameObjectsWithTag("Blocker");
        for (int i = 0; i < blockersInrage.Length; i++)
        {
            if (blockersInrage[i].transform.position.z > -7.5F)
                Destroy(blockersInrage[i]);
        }
        Time.timeScale = 1;

        CountdownPausePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
    }

    /// <summary>
    /// Raises coroute whether or not the ad actually started, so the continue countdown stops in
    /// either case.
    /// </summary>
    public void WatchRewardedAD()
    {
        RewardedAd();
        coroute = true;
    }
    public static void RestartGame()
    {
        killCount = 0;
    }

    /// <summary>
    /// Returns whether the show began; the outcome arrives later in RewardedAdCallbackHandler.
    /// </summary>
    public bool RewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = RewardedAdCallbackHandler;
        string myPlacementId = "rewardedVideo";

        if (Advertisement.IsReady(myPlacementId) && !Advertisement.isShowing)//never on top of an ad that is showing
        {
            Advertisement.Show(myPlacementId, options);
            return true;
        }

        return false;

    }

    /// <summary>
    /// Returns false when ad removal was bought or the placement is not ready, so the caller falls
    /// through to HighScoreCheck.
    /// </summary>
    public bool ShowSkipAd(string zone = "skippableVideo")
    {
        if (hasbroughtAdRemove == false)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = SkipAdHandler;
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone, options);
                return true;
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// Does not consult hasbroughtAdRemove. The result goes to SkipAdHandler, like the skippable
    /// ad.
    /// </summary>
    public bool InterstitialAd(string zone = "fullscreen")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = SkipAdHandler;

        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finished grants the continue, and onContinue stays true, so the next death skips the offer.
    /// Skipped only logs an analytics event.
    /// </summary>
    public void RewardedAdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                onContinue = true;
                Continue();
                break;
            case ShowResult.Skipped:
                UnityEngine.Analytics.AnalyticsEvent.Custom("AdSkipped", new Dictionary<string, object> { { "count", 1 } });
                break;
            case ShowResult.Failed:
                GlobalControl.endingKillcount = killCount;
                StopCoroutine(coroutine);//the run ends here, not again when the offer's countdown ends
                continuePanel.SetActive(false);
                HighScoreCheck();
                break;
        }
    }

    /// <summary>
    /// Whenever the app pauses or resumes while an ad is showing, RewardedAd is called. Its own
    /// isShowing check then decides whether anything is shown.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused && Advertisement.isShowing)
        {
            RewardedAd();

        }
        else if (!paused && Advertisement.isShowing)
        {
            RewardedAd();

        }



    }




    /// <summary>
    /// Every outcome records endingKillcount and ends the run through HighScoreCheck; Skipped also
    /// logs an analytics event.
    /// </summary>
    public void SkipAdHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GlobalControl.endingKillcount = killCount;
                HighScoreCheck();
                break;
            case ShowResult.Skipped:
                UnityEngine.Analytics.AnalyticsEvent.Custom("AdSkipped", new Dictionary<string, object> { { "count", 1 } });
                GlobalControl.endingKillcount = killCount;
                HighScoreCheck();
                break;
            case ShowResult.Failed:
                GlobalControl.endingKillcount = killCount;
                HighScoreCheck();

                break;
        }
    }
    /// <summary>
    /// The check that the panel is inactive lets this method be reached twice without reopening
    /// anything. With GChighscore 12 and killCount 15, the high-score panel opens and the record
    /// becomes 15. A tie at 12 goes to the death panel, because the comparison is strict. The new
    /// record is only stored in memory here; ActivateDeathPanel's GlobalSave persists it later.
    /// </summary>
    public void HighScoreCheck()
    {
        if (GlobalControl.GChighscore < killCount && !HighScorePanel.activeInHierarchy)

        {
            Time.timeScale = 1;

            GamePlayPanel.SetActive(false);
            HighScorePanel.SetActive(true);
            highScoreText.text = string.Empty + killCount;
            tempHighScore = killCount;
            isHighScore = true;
            playgameWorld = false;
            GlobalControl.GChighscore = killCount;
        }
        else
        {
            if (!HighScorePanel.activeInHierarchy)
            {
                ActivateDeathPanel();
            }
        }

    }

    /// <summary>
    /// Saves first, updates the per-run and per-session statistics, and shows the final score.
    /// killCount must be zeroed last, since GCPresentsPerSession and EndScoreText read it.
    /// </summary>
    public void ActivateDeathPanel()
    {
        GlobalControl.GlobalSave();

        HighScorePanel.SetActive(false);
        Time.timeScale = 1;
        playgameWorld = false;
        GamePlayPanel.SetActive(false);
        deathPanel.SetActive(true);
        deathPanel.GetComponent<DeathScreenManager>().Ondeathscreenon();
        GlobalControl.GCTotalRuns++;
        GlobalControl.GCTotalRunsPerSession++;
        GlobalControl.GCPresentsPerSession += killCount;
        //Custom Event Presents Per Run
        GlobalControl.CEPresentsPerRun();
        GlobalControl.CEAvgPlayRuntime();
        GlobalControl.CEBatteryDrainage();
        EndScoreText.text = string.Empty + killCount;
        killCount = 0;
    }


    /// <summary>
    /// Freezes time before anything else. The offer is shown only when some ad is ready; otherwise
    /// the run ends at once. The countdown coroutine is kept in a field so PayWithPresents,
    /// CloseButton and a failed rewarded ad can stop it.
    /// </summary>
    public void OnContinuePanel()
    {
        Time.timeScale = 0;
        playgameWorld = false;
        if (Advertisement.IsReady())
        {
            continuePanel.SetActive(true);
            GamePlayPanel.SetActive(false);
            animPlaying = true;
            characterdeathCheck = false;
            coroutine = waitForAd();
            StartCoroutine(coroutine);
        }
        else
        {
            HighScoreCheck();
        }
    }

    /// <summary>
    /// Waits one real second per step and displays 4 down to 0, about five seconds in total. If no
    /// continue was chosen by the end, or after an early break, it closes the panel and ends the
    /// run.
    /// </summary>
    IEnumerator waitForAd()
    {
        for (int i = 4; i >= 0; i--)
        {
            yield return new WaitForSecondsRealtime(1);
            countDownForAd.text = string.Empty + i;
            if (coroute == true)
            {
                coroute = false;
                break;
            }

        }
        if (onContinue == false)
        {
            continuePanel.SetActive(false);
            HighScoreCheck();
        }
    }

    /// <summary>
    /// Resets the start time and battery level, read as a 0-1 fraction and scaled to a percentage,
    /// for the statistics that ActivateDeathPanel reports.
    /// </summary>
    public void OnReplay()
    {
        deathPanel.SetActive(false);
        playgameWorld = true;
        GlobalControl.GCStartTime = Time.time;
        GlobalControl.GCStartBatteryLevel = SystemInfo.batteryLevel * 100;
        GamePlayPanel.SetActive(true);
    }

    /// <summary>
    /// Does nothing when presents are short. With 150 presents and a cost of 100, 50 remain.
    /// onContinue is cleared after Continue, so a later death can offer another continue.
    /// </summary>
    public void PayWithPresents()
    {
        if (GlobalControl.GCpresents >= paytoContinueAmount)
        {
            GlobalControl.GCpresents -= paytoContinueAmount;

            TotalPresentsText.text = string.Empty + GlobalControl.GCpresents;
            OPSDS = OverallPresentScoreDS.GetComponent<Animator>();
            OPSDS.Play("DeathScreenOverallPresentCount");
            TotalPresentsTextGP.text = string.Empty + GlobalControl.GCpresents;
            StopCoroutine(coroutine);
            Continue();
            onContinue = false;
            paidWithPresents = true;
        }
    }

    /// <summary>
    /// bonusFlag starts false in Start, so the bonus ad can be requested once per scene load.
    /// </summary>
    public void Deathscreenbonus()
    {
        if (bonusFlag == false)
        {
            bonusFlag = true;
            Bonus_ShowAd();
        }
    }

    public void Bonus_ShowAd(string zone = "rewardedVideo")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = BonusAdHandeler;


        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
            // The character button is enabled as soon as the show starts, based on the balance
            // before any reward.
            if (GlobalControl.GCpresents >= 500)
            {
                characterpanelButton.interactable = true;
            }

        }
    }
    /// <summary>
    /// A finished bonus ad adds 25 presents and hides the ad bar, refreshing only the death-screen
    /// total. A failed one disables the bonus button.
    /// </summary>
    public void BonusAdHandeler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GlobalControl.GCpresents += 25;

                TotalPresentsText.text = string.Empty + GlobalControl.GCpresents;
                OPSDS = OverallPresentScoreDS.GetComponent<Animator>();
                OPSDS.Play("DeathScreenOverallPresentCount");
                presentsAdBar.SetActive(false);
                break;
            case ShowResult.Skipped:
                UnityEngine.Analytics.AnalyticsEvent.Custom("AdSkipped", new Dictionary<string, object> { { "count", 1 } });
                break;
            case ShowResult.Failed:
                BonusButton.interactable = false;

                break;
        }
    }
    /// <summary>
    /// Declines the continue. The ad roll matches GameOverLogic, except that a value below
    /// IntOrSkipWeight picks the skippable ad. The countdown is then stopped so it cannot end the
    /// run a second time.
    /// </summary>
    public void CloseButton()
    {

        if (UnityEngine.Random.value < skippableWeight)
        {
            bool showAd = false;
            if (UnityEngine.Random.value < IntOrSkipWeight)
                showAd = ShowSkipAd();
            else
                showAd = InterstitialAd();
            if (showAd == false)
                HighScoreCheck();
        }
        else
        {
            continuePanel.SetActive(false);
            HighScoreCheck();
            Time.timeScale = 1;
        }


        StopCoroutine(coroutine);
        continuePanel.SetActive(false);
    }

    /// <summary>
    /// While GCtutorialreward is false, the tutorial reward panel appears first, and
    /// TuteRewardContinue leads on to the death panel.
    /// </summary>
    public void HighscoreContinue()
    {
        HighScorePanel.SetActive(false);
        if (GlobalControl.GCtutorialreward)
        {
            ActivateDeathPanel();
        }
        else
        {
            TuteRewardPanel.SetActive(true);
        }
    }
    public void TuteRewardContinue()
    {
        TuteRewardPanel.SetActive(false);
        TotalPresentsText.text = GlobalControl.GCpresents.ToString();
        ActivateDeathPanel();
    }
    public void CharDuplicateRewardContinue()
    {
        TotalPresentsText.text = GlobalControl.GCpresents.ToString();
        DuplicateCharlReward.SetActive(false);
    }

    /// <summary>
    /// Shares the stored high score through an Android ACTION_SEND text intent, wrapped in a
    /// chooser titled "Share". It uses JNI calls, so it only works in the Android player.
    /// </summary>
    public void OnShareClicked()
    {
        int shareScore = GlobalControl.GChighscore;
        UnityEngine.Analytics.Analytics.CustomEvent("ShareButtonClick");
        string message = "I collected " + shareScore + " presents in Wacky Winter, can you collect more than me? \n\n https://play.google.com/store/apps/details?id=com.example.wackywinter&hl=en";
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaObject currentActivity=unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", jChooser);
    }


    /// <summary>
    /// WaitForRealTime measures against realtimeSinceStartup, so it ignores timeScale. With delay
    /// 1.0 it yields every frame until one real second has passed; the outer loop runs only once
    /// because of the break.
    /// </summary>
    public static class CoroutineUtilities
    {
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

}
