/*
 * Checks saving and loading across Restart. GlobalSave writes GlobalControl's static fields to
 * player.giftbag under dataPath, and the next ToGameWorld reads them back. When the player is
 * signed in to Play Games, a cloud save also restores the fields after the local file has been
 * deleted. Separately, SaveScript saves and loads the character selection's GameData in
 * gamesave.save.
 */
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The game's start and its saves: the local save, the cloud save, the character selection's score data.
public class SaveTests : GameTest
{
    string SaveFile { get { return Path.Combine(dataPath, "player.giftbag"); } }

    [Fact]
    public void TheFirstStartCreatesANewPlayerAndASavedOneComesBack()
    {
        ToGameWorld();
        // The first start writes a save with a highscore of 0 and no unlocked characters.
        Assert.True(File.Exists(SaveFile));
        Assert.Equal(0, GlobalControl.GChighscore);
        Assert.Empty(GlobalControl.GCUnlockedCharacters);
        GlobalControl.GChighscore = 7;
        GlobalControl.GCpresents = 3;
        GlobalControl.GCUnlockedCharacters.Add("Santa");
        GlobalControl.sfxMute = true;
        GlobalControl.GlobalSave();
        Restart();
        ToGameWorld();
        Assert.Equal(7, GlobalControl.GChighscore);
        Assert.Equal(3, GlobalControl.GCpresents);
        Assert.Equal(new List<string> { "Santa" }, GlobalControl.GCUnlockedCharacters);
        Assert.True(GlobalControl.sfxMute);
        Assert.Equal("Top 7", Label("NewTop"));
        // CheckFlorListChanges returns two entries for both a shorter and a longer input; the
        // longer input keeps its first two values.
        Assert.Equal(new bool[2], GlobalControl.player.CheckFlorListChanges(new bool[1]));
        Assert.Equal(new[] { true, false }, GlobalControl.player.CheckFlorListChanges(new[] { true, false, true }));
    }

    [Fact]
    public void ARunsProgressIsSavedAndDeleteRemovesIt()
    {
        ToGameWorld();
        // Play time accumulates in PlayerPrefs during the run. The 50 further steps add 1 when
        // GlobalSave runs.
        Run("wait 130");
        GameMode.killCount = 4;
        Game.HighScoreCheck();
        Run("click GameMode.HighscoreContinue", "click GameMode.TuteRewardContinue");
        float playtime = PlayerPrefs.GetFloat("TotalGamePlaytime");
        Assert.True(playtime > 2);
        Run("wait 50");
        GlobalControl.GlobalSave();
        Assert.Equal(playtime + 1, PlayerPrefs.GetFloat("TotalGamePlaytime"), 3);
        Restart();
        ToGameWorld();
        Assert.Equal(4, GlobalControl.GChighscore);
        Assert.True(GlobalControl.GCtutorialCompleted);
        // Delete reports "deleted" when the save file exists and "no files to delete" once it is
        // gone.
        Assert.Equal("deleted", GlobalControl.player.Delete());
        Assert.False(File.Exists(SaveFile));
        Assert.Equal("no files to delete", GlobalControl.player.Delete());
    }

    [Fact]
    public void ASignedInPlayersCloudSaveOutlivesTheLocalOne()
    {
        PlayGamesPlatform.signedIn = true;
        ToGameWorld();
        Assert.True(Find<GlobalControl>().isGooglePlayLoggedin);
        Assert.DoesNotContain("Exception", log.ToString());
        GlobalControl.GChighscore = 12;
        GlobalControl.GCLastCharacter = 2;
        GlobalControl.GCUnlockedCharacters.Add("Santa");
        GlobalControl.GCUnlockedCharacters.Add("Samurai Drac");
        GlobalControl.bgMute = true;
        GlobalControl.GCtutorialCompleted = true;
        GlobalControl.GlobalSave();
        Assert.Contains("Saved game committed", log.ToString());
        // The local file is removed, so every value asserted after Restart comes from the cloud
        // save. LoadPlayer then sees highscore 12 again.
        File.Delete(SaveFile);
        Restart();
        PlayGamesPlatform.signedIn = true;
        ToGameWorld();
        Assert.Equal(12, GlobalControl.GChighscore);
        Assert.Equal(2, GlobalControl.GCLastCharacter);
        Assert.Equal(new List<string> { "Santa", "Samurai Drac" }, GlobalControl.GCUnlockedCharacters);
        Assert.True(GlobalControl.bgMute);
        Assert.True(GlobalControl.GCtutorialCompleted);
        Assert.Equal(12, SaveSystem.LoadPlayer().highscore);
    }

    [Fact]
    public void SignedOutNothingGoesToTheCloud()
    {
        ToGameWorld();
        Assert.False(Find<GlobalControl>().isGooglePlayLoggedin);
        GlobalControl.GlobalSave();
        Assert.DoesNotContain("Saved game committed", log.ToString());
        // When signed out, no savedgames directory is created.
        Assert.False(Directory.Exists(Path.Combine(dataPath, "savedgames")));
    }

    [Fact]
    public void TheSelectionsScoreDataIsShownSavedAndLoaded()
    {
        ToGameWorld();
        // Going to the store and back lands in the character selection scene, where GameData
        // lives.
        Run("click MainMenuPanelController.PressStore", "click StoreController.OnBackButton", "wait 1");
        GameData data = Find<GameData>();
        Run("click GameData.GenerateNewData");
        int saved = data.highscore;
        // The generated highscore is shown in HighScoreText, and the test uses that value to check
        // the reload.
        Assert.Equal(saved.ToString(), Label("HighScoreText"));
        Run("click SaveScript.SaveData");
        Assert.True(File.Exists(Path.Combine(dataPath, "gamesave.save")));
        data.highscore = 0;
        Run("click SaveScript.LoadData");
        Assert.Equal(saved, data.highscore);
    }
}
