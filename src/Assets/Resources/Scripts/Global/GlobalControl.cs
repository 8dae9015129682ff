using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Analytics;
using System.Text;

//global script that handles global variables and their assignments throughout the entire project.
public class GlobalControl : MonoBehaviour {
    /// <summary>
    /// Singleton slot set in Awake; the first instance keeps it, and any later copy destroys
    /// itself.
    /// </summary>
    public static GlobalControl Instance;
    public static bool restart;//determines if the game has been restarted to guide new session actions
    public static int GChighscore;
    public static string GCplayername;
    public static int GCpresents;//currency variable
    public static bool hasbroughtAdRemove;//persistant variable to read if user has disabled the IAP ad
    public static bool GCtutorialCompleted;
    public static bool sfxMute;
    public static bool bgMute;
    public bool isGooglePlayLoggedin;
    public static PlayerSave player;
    public static int endingKillcount;
    public static int endingDistance;
    public static float endingSpeed;
    public static List<string> GCUnlockedCharacters;//holds the name of the unlocked characters - saved into playerprefs
    public static int playableCharacterCount = 2;//easily change how many characters are there to play with
    private int activeCharIndex;//active character index during session
    public static bool onRetry;//to determine if the session request is from retry or character switch
    public static int GCTotalRuns;//analytics variable to hold total runs for each player
    public static int GCCloseSSCount = 1;// To get the value to increment by 1
    public int GCElvesSteppedOnRate;//analytics variables
    public static float GCAvgPresentsPerRun;//holds the average presents turn by the player per each session
    public static float GCPresentsPerSession;// variable hold SC
    public static float GCStartTime;//indicates session start time
    public static float GCTimePerRun;//indicates seasion total time
    public static float GCTotalRuntime;//to track on total time
    public static int GCTotalRunsPerSession;//to track how many tiumes the ses sion is start
    public static float GCAvgRuntime;//a varibale to hold average session run time for analytics later
    public static int GCSwipeUpCount;//analytics to track mobile controll style preference
    public static int GCSpawnPatternIndex;//record which level is played
    public static string BlockerDeathName;//blocker type name to track which blocker kills the player character
    public static float GCStartBatteryLevel;//record the starting batter level to correlate with the session time
    public static bool GCPushNotificationCheck;
    public static bool GCPNInitial;//to remind the player to play after a set amout of time (updated on every new session)
    public static bool GCmail;
    public static bool GCpewds;
    public static bool GCrated;
    public static bool GCtutorialreward;//indicates the state of the tutorial reward
    public static bool playLogo;//to gude the intro or logo animation
    public static int GCLastCharacter;//records the user's last character, all the way back to character seleciton scene
    public string[] charlistforcloudsave;
    private DateTime startTime;
    public TimeSpan playTime;
    /// <summary>
    /// Starts at 0, so the first save counts all time since startup.
    /// </summary>
    private static float playtimeSavedAt;//realtimeSinceStartup at the last save, so each save adds only the time since
    
    //global save method to save the entire savedata to local cache
    public static void GlobalSave(){
        // Only the seconds since the last save are added, and the marker then moves forward. This
        // keeps a period from being counted twice. Example: saves at 100s and 160s add 100 and
        // then 60.
        SaveGamePlayTime(Time.realtimeSinceStartup - playtimeSavedAt);
        playtimeSavedAt = Time.realtimeSinceStartup;
        // CloudSave builds its upload from the static fields, not from player, so starting it
        // before the copy below does not change what is uploaded. It does nothing unless the user
        // is signed in.
        var globalControl = GameObject.FindGameObjectWithTag("gameController").GetComponent<GlobalControl>();
        globalControl.CloudSave(true);
        player.highscore = GlobalControl.GChighscore;
        player.playername = GlobalControl.GCplayername;
        player.presents = GlobalControl.GCpresents;
        player.unlockedCharacters = GlobalControl.GCUnlockedCharacters;
        player.isMuteSFX = GlobalControl.sfxMute;
        player.hasPurchased = GlobalControl.hasbroughtAdRemove;
        player.isMuteBGMusic = GlobalControl.bgMute;
        player.TotalRuns = GlobalControl.GCTotalRuns;
        player.PushNotificationCheck = GlobalControl.GCPushNotificationCheck;
        player.PNInitial = GlobalControl.GCPNInitial;
        player.mail = GlobalControl.GCmail;
        player.pewds = GlobalControl.GCpewds;
        player.rated = GlobalControl.GCrated;
        player.tutorialreward = GlobalControl.GCtutorialreward;
        player.lastCharacter = GlobalControl.GCLastCharacter;
        player.tutorialCompleted = GlobalControl.GCtutorialCompleted;
        player.SavePlayer();
    }

    //awake function that dictates the persistence of the global script throughout the session/game
    private void Awake()
    {
        startTime = DateTime.UtcNow;
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    //score reporter method that reports the score to the cloud leaderboard
    public static void updateScore(long score)
    {
        // The result of the report is ignored.
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
        {
        });
    }

    //used for initialising the Global script
    void Start () {
        player = new PlayerSave();
        player.LoadPlayer();
        GlobalControl.GChighscore = GlobalControl.player.highscore;
        GlobalControl.GCplayername = GlobalControl.player.playername;
        GlobalControl.GCpresents = GlobalControl.player.presents;
		GlobalControl.sfxMute = GlobalControl.player.isMuteSFX;
		GlobalControl.bgMute = GlobalControl.player.isMuteBGMusic;
        GlobalControl.hasbroughtAdRemove = player.hasPurchased;
        // A missing list becomes an empty list, so later Clear, Add and ToArray calls have an
        // instance to work on.
        if(GlobalControl.player.unlockedCharacters != null)
        {
            GlobalControl.GCUnlockedCharacters = GlobalControl.player.unlockedCharacters;
        }
        else
        {
            GlobalControl.GCUnlockedCharacters = new List<string>();
        }
        GlobalControl.GCTotalRuns = GlobalControl.player.TotalRuns;
        GlobalControl.GCmail = GlobalControl.player.mail;
        GlobalControl.GCpewds = GlobalControl.player.pewds;
        GlobalControl.GCrated = GlobalControl.player.rated;
        GlobalControl.GCLastCharacter = GlobalControl.player.lastCharacter;
        GlobalControl.GCtutorialreward = GlobalControl.player.tutorialreward;
        GlobalControl.GCtutorialCompleted = GlobalControl.player.tutorialCompleted;
        activeCharIndex = 0;
        PlayGamesPlatform.DebugLogEnabled = true;
        GCPushNotificationCheck = GlobalControl.player.PushNotificationCheck;
        GCPNInitial = GlobalControl.player.PNInitial;
        // Activate the Google Play Games platform
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        // The Play Games platform must be initialised and activated before ConnectToGooglePlay, so
        // that Social.localUser refers to it.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        //connect to google play
        ConnectToGooglePlay();
        // Authenticate answers through a callback, so this flag may still be false here. In that
        // case the callback starts the cloud read itself.
        if (isGooglePlayLoggedin == true)
        {
            CloudSave(false);
        }
    }

    //connect to googleplay services method
    public bool ConnectToGooglePlay()
    {
        // authenticate user:
        if (isGooglePlayLoggedin == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                isGooglePlayLoggedin = success;
                if (success)
                {
                    GCplayername = Social.localUser.userName;
                    CloudSave(false);//sign-in answers later, so the cloud save is read here
                }
            });
        }
        // This is the flag as it stands now, not the outcome of the sign-in just started.
        return isGooglePlayLoggedin;
    }

    //to show leaderboard
    public static void ShowLeaderboards()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
    }

    //to purge death data - kill count, total distance - to reset the count for the next session
    public static void PurgeDeathData()
    {
        endingKillcount = 0;
        endingDistance = 0;
        endingSpeed = 0;
    }

    //to track the total playable characters
    public int GetPlayableCharacterCount()
    {
        return playableCharacterCount;
    }
    //character index relative to the current session
    public void SetActiveCharacterindex(int index)
    {
        activeCharIndex = index;
    }
    //to track the active character's index relative to the session the player is at
    public int GetActiveCharacterindex()
    {
        return activeCharIndex;
    }

    //to record the players presents per run
    public static void CEPresentsPerRun()
    {
        // Float division: 30 presents over 4 runs gives 7.5. Zero runs gives Infinity or NaN
        // rather than throwing.
        GlobalControl.GCAvgPresentsPerRun = GlobalControl.GCPresentsPerSession / GlobalControl.GCTotalRunsPerSession;
    }

    //to record the play session's total playtime
    public static void CEAvgPlayRuntime()
    {
        // Uses Time.time. Example: a start at 10s and a call at 70s add a 60s run to the total,
        // and the average is that total divided by this session's runs.
        GlobalControl.GCTimePerRun = Time.time - GlobalControl.GCStartTime;
        GlobalControl.GCTotalRuntime += GlobalControl.GCTimePerRun;
        GlobalControl.GCAvgRuntime = GlobalControl.GCTotalRuntime / GlobalControl.GCTotalRunsPerSession;
        string key = "PerRuntime";
        var parameters = new Dictionary<string, object>();
        parameters.Add("averageruntime", GCAvgRuntime);
        AnalyticsEvent.Custom(key, parameters);
    }

    //to record the total swipe up controlluse
    public static void CESwipeUpCoutns()
    {
        GlobalControl.GCSwipeUpCount += 1;
    }

    //to record the player's battery level over the session
    public static void CEBatteryDrainage()
    {
        // batteryLevel is 0 to 1, or -1 when unknown. The start level is compared in percent.
        // Example: a start of 80 and a level of 0.75 after 100s gives 0.05 per second.
        if (SystemInfo.batteryLevel > -1) // Battery Status: UnKnown
        {
            float currBatteryLevel = GCStartBatteryLevel - SystemInfo.batteryLevel * 100;
            float currRuntime = Time.time - GCStartTime;
            float drainage = currBatteryLevel / currRuntime;
            string key = "BatteryDrainage";
            var parameters = new Dictionary<string, object>();
            parameters.Add("batterytoruntimeratio", drainage);
            AnalyticsEvent.Custom(key, parameters);
        }

    }

    //cloudsave method to enable the saving to cloud
    public void CloudSave(bool Saveflag)
    {
        if (Social.localUser.authenticated)
        {
            // The flag decides whether the open callback writes or reads. A second call made
            // before the first callback arrives overwrites it.
            isSaving = Saveflag;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("WackyWinter",
             DataSource.ReadCacheOrNetwork,
              ConflictResolutionStrategy.UseLongestPlaytime, SaveGameOpend);
        }
    }

    //getting the data from cloud services and populate the local save file
    private void SaveGameOpend(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        // A failed open is dropped without retry.
        if (status == SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                // ASCII encoding turns any non-ASCII character into '?'.
                byte[] data = System.Text.Encoding.ASCII.GetBytes(GetSaveString());
                // The stored playtime is what UseLongestPlaytime compares when resolving
                // conflicts.
                playTime = TimeSpan.FromSeconds(GetTotalPlayTime());
                SavedGameMetadataUpdate updatedmetadata;
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                updatedmetadata = builder.WithUpdatedDescription("WW_Save")
                                         .WithUpdatedPlayedTime(playTime)
                                             .Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, updatedmetadata, data, SaveUpadate);
            }
            else
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, SaveRead);
            }
        }
    }
    //save game read method to read the persistent gamesave file and load the data onto the game
    private void SaveRead(SavedGameRequestStatus status, byte[] data)
    {
        if(status == SavedGameRequestStatus.Success)
        {
            string loadedsaveString = System.Text.Encoding.ASCII.GetString(data);
            LoadSaveString(loadedsaveString);
        }
    }

    //save game update method to enable updating the save file and upload to cloud server
    private void SaveUpadate(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        return;
    }

    //Character list to array converter
    public string[] convertCharListtoArr(List<string> charlist)
    {
        // Reads GCUnlockedCharacters, not the argument, and keeps the array in
        // charlistforcloudsave.
        charlistforcloudsave = GCUnlockedCharacters.ToArray();
        return charlistforcloudsave;
    }

    //array to charactor list converter
    public List<string> convertCharArrtoList(string[] chararr)
    {
        // The list is refilled in place. Start may share this instance with
        // player.unlockedCharacters, so that list changes too.
        GCUnlockedCharacters.Clear();
        for(int i = 0; i< chararr.Length; i++)
        {
            GCUnlockedCharacters.Add(chararr[i]);
        }
        return GCUnlockedCharacters;
    }

    //savedate agregator 
    private string GetSaveString()
    {
        // There are 13 fields split by '|', with characters joined by ','. The order must match
        // the indices in LoadSaveString. Example: "120|1|45|A,B|False|False|True|7|...". Booleans
        // are written as "True" or "False", which bool.Parse accepts.
        string saveString = string.Empty;
        saveString += GChighscore.ToString();
        saveString += "|";
        saveString += GCLastCharacter.ToString();
        saveString += "|";
        saveString += GCpresents.ToString();
        saveString += "|";
        saveString += string.Join(",", convertCharListtoArr(GCUnlockedCharacters));
        saveString += "|";
        saveString +=  sfxMute.ToString();
        saveString += "|";
        saveString += hasbroughtAdRemove.ToString();
        saveString += "|";
        saveString += bgMute.ToString();
        saveString += "|";
        saveString += GCTotalRuns.ToString();
        saveString += "|";
        saveString += GCmail.ToString();
        saveString += "|";
        saveString += GCpewds.ToString();
        saveString += "|";
        saveString += GCrated.ToString();
        saveString += "|";
        saveString += GCtutorialreward.ToString();
        saveString += "|";
        saveString += GCtutorialCompleted.ToString();
        return saveString;
    }

    //save date deserializer and distributor
    void LoadSaveString(string save)
    {
        string[] saveElements = save.Split('|');
        // An empty character field splits into one empty string, and that string is added to the
        // list.
        if (saveElements.Length < 13) return;//an empty slot or an older save: the local save stands
        // A malformed field makes Parse throw, and the fields before it stay applied.
        GlobalControl.GChighscore = int.Parse(saveElements[0]);
        GlobalControl.GCLastCharacter = int.Parse(saveElements[1]);
        GlobalControl.GCpresents = int.Parse(saveElements[2]);
        GlobalControl.GCUnlockedCharacters = convertCharArrtoList(saveElements[3].Split(','));
        GlobalControl.sfxMute = bool.Parse(saveElements[4]);
        GlobalControl.hasbroughtAdRemove = bool.Parse(saveElements[5]);
        GlobalControl.bgMute = bool.Parse(saveElements[6]);
        GlobalControl.GCTotalRuns = int.Parse(saveElements[7]);
        GlobalControl.GCmail = bool.Parse(saveElements[8]);
        GlobalControl.GCpewds = bool.Parse(saveElements[9]);
        GlobalControl.GCrated = bool.Parse(saveElements[10]);
        GlobalControl.GCtutorialreward = bool.Parse(saveElements[11]);
        GlobalControl.GCtutorialCompleted = bool.Parse(saveElements[12]);
        // GlobalSave also calls CloudSave(true), so a successful read is followed by a write of
        // the merged values.
        GlobalControl.GlobalSave();
    }

    //record game playtime
    public static void SaveGamePlayTime(float playtime)
    {
        // The total accumulates across launches in PlayerPrefs.
        if (PlayerPrefs.HasKey("TotalGamePlaytime"))
        {
            float totaltime = PlayerPrefs.GetFloat("TotalGamePlaytime");
            totaltime += playtime;
            PlayerPrefs.SetFloat("TotalGamePlaytime", totaltime);
        }
        else
        {
            PlayerPrefs.SetFloat("TotalGamePlaytime", playtime);
        }
    }

    //to read the total play time
    public float GetTotalPlayTime()
    {
        if (PlayerPrefs.HasKey("TotalGamePlaytime"))
        {
            return PlayerPrefs.GetFloat("TotalGamePlaytime");
        }
        else
        {
            return 0;
        }
    }

    private bool isSaving;
}
