/*
 * Holds the player's persistent progress and settings as public fields and moves them to and from
 * disk through SaveSystem, which converts this object to a PlayerData record. SavePlayer writes
 * the current fields, LoadPlayer copies a stored record back over them, and CreatenewPlayer resets
 * them to first-run defaults. CheckFlorListChanges resizes a per-character flag array to the
 * current playable character count.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSave : MonoBehaviour
{
    public int highscore;
    public string playername;
    public int presents;
    public List<string> unlockedCharacters;
    public bool tutorialCompleted;
    public bool isMuteSFX, isMuteBGMusic;
    public bool hasPurchased;
    public int TotalRuns;
    public bool PushNotificationCheck;
    public bool PNInitial;

    public bool mail, pewds, rated;
    public bool tutorialreward;
    public int lastCharacter;
    private GlobalControl globalControl;

    public void SavePlayer()
    {
        SaveSystem.SavePlayer(this);
        Debug.Log("entered save state");
    }

    /// <summary>
    /// Returns "success" after copying every stored field. It returns "fail" and leaves the fields
    /// untouched when SaveSystem returns null, which happens when the file does not deserialize to
    /// a PlayerData. A missing file instead yields a freshly written default record, which counts
    /// as a success.
    /// </summary>
    public string LoadPlayer()
    {
        string successfullyloaded;
        PlayerData data = SaveSystem.LoadPlayer();
        if (data != null)
        {
            this.lastCharacter = data.lastCharacter;
            this.highscore = data.highscore;
            this.playername = data.playername;
            this.unlockedCharacters = data.unlockedCharacters;
            this.TotalRuns = data.TotalRuns;
            this.presents = data.presents;
            this.tutorialCompleted = data.tutorialCompleted;
            successfullyloaded = "success";
            this.isMuteSFX = data.isMuteSFX;
            this.isMuteBGMusic = data.isMuteBGMusic;
            this.hasPurchased = data.hasPurchased;
            this.PushNotificationCheck = data.PushNotificationCheck;
            this.PNInitial = data.PNInitial;
            this.mail = data.mail;
            this.pewds = data.pewds;
            this.rated = data.rated;
            this.tutorialreward = data.tutorialreward;
        }
        else
        {
            //this is a new player
            successfullyloaded = "fail";
        }
        return successfullyloaded;
    }

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    public string Delete()
    {
        string state = SaveSystem.DeleteData();
        Debug.Log(state);
        return state;
    }

    /// <summary>
    /// Keeps the array when its length already equals GlobalControl.playableCharacterCount.
    /// Otherwise it copies the overlapping prefix into a new array of that length, so new slots are
    /// false and extra ones are dropped. Example: length 3 with a count of 5 gives [a, b, c, false,
    /// false], and a count of 2 gives [a, b].
    /// </summary>
    public bool[] CheckFlorListChanges(bool[] arr)
    {
        if (GlobalControl.playableCharacterCount == arr.Length)
        {
            return arr;
        }
        else
        {
            bool[] tempArr = new bool[GlobalControl.playableCharacterCount];
            for (int i = 0; i < arr.Length && i < tempArr.Length; i++)
            {
                tempArr[i] = arr[i];
            }

            arr = tempArr;
            return arr;
        }
    }

    public void CreatenewPlayer()
    {
        this.highscore = 0;
        this.playername = "yournamehere";
        this.presents = 0;
        this.TotalRuns = 0;

        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("gameController");
        globalControl = gameControllerObject.GetComponent<GlobalControl>();

        this.tutorialCompleted = false;

        unlockedCharacters = new List<string>();

        this.isMuteSFX = false;
        this.isMuteBGMusic = false;
        this.hasPurchased = false;
        this.mail = false;
        this.pewds = false;
        this.rated = false;
        this.tutorialreward = false;
        this.lastCharacter = 0;
        this.PushNotificationCheck = false;
        this.PNInitial = false;
    }

}
