/*
 * Holds a snapshot of the player's progress and settings, filled field by field from a PlayerSave
 * in the constructor; [Serializable] lets .NET serialization write it as one object.
 */
using System.Collections.Generic;

//the player's save as SaveSystem writes it to player.giftbag
[System.Serializable]
public class PlayerData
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

    /// <summary>
    /// Each field is copied by name from the PlayerSave, so a field added there but not here is not
    /// carried into this record.
    /// </summary>
    public PlayerData(PlayerSave player)
    {
        highscore = player.highscore;
        playername = player.playername;
        presents = player.presents;
        // This refers to the List that player.unlockedCharacters gives, not a copy of it.
        unlockedCharacters = player.unlockedCharacters;
        tutorialCompleted = player.tutorialCompleted;
        isMuteSFX = player.isMuteSFX;
        isMuteBGMusic = player.isMuteBGMusic;
        hasPurchased = player.hasPurchased;
        TotalRuns = player.TotalRuns;
        PushNotificationCheck = player.PushNotificationCheck;
        PNInitial = player.PNInitial;
        mail = player.mail;
        pewds = player.pewds;
        rated = player.rated;
        tutorialreward = player.tutorialreward;
        lastCharacter = player.lastCharacter;
    }
}
