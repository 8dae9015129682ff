using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The menus around the run: intro, main menu, pause, back button, settings, sound, credits, leaderboard, ads.
public class MenuTests : GameTest
{
    /// <summary>
    /// Read fresh on each use, so it always names the scene active at that moment.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // the Settings scene, reached as a player does: settings panel, credits, back
    void ToSettings()
    {
        ToGameWorld();
        // Settings is reached through the credits' back button. The test first asserts it stands
        // in CreditsScreen, so a failure shows which leg broke.
        Run("click MainMenuPanelController.OnSettings", "click SettingsController.OnCreditsOpen", "wait 1");
        Assert.Equal("CreditsScreen", Scene);
        Run("click CreditsScreenController.OnBackButton", "wait 1");
    }

    [Fact]
    public void SwipingUpOnTheIntroShowsTheCompanyPanelThenTheGameFollows()
    {
        // The first swipe, right at the start, opens no company panel. After 100 frames the next
        // swipe does.
        Run("swipe up");
        Assert.False(Active("ReDirectButton"));
        Run("wait 100", "swipe up", "tap");
        Assert.True(Active("ReDirectButton"));
        Assert.False(Active("Arrow"));
        // Two swipes ran, yet the count is one, because the early swipe is not counted.
        Assert.Equal(1, GlobalControl.GCSwipeUpCount);
        Assert.True(GameObject.Find("PlayButton").GetComponent<Animator>().GetBool("Pressed"));
        Run("click SwipeScreenController.OpenTwitterLink");
        Assert.Contains("OpenURL: https://twitter.com/pellalor", log.ToString());
        // Twenty frames after GoBackToGame the scene is still Intro, and by ten more it is
        // GameWorld. The switch falls between the 21st and 30th frame.
        Run("click SwipeScreenController.GoBackToGame", "wait 20");
        Assert.Equal("Intro", Scene);
        Run("wait 10");
        Assert.Equal("GameWorld", Scene);
    }

    [Fact]
    public void TheIntrosVideoSlowsToATenthAtItsEnd()
    {
        VideoPlayer video = Find<VideoPlayer>();
        Run("wait 140");
        Assert.Equal(1f, video.playbackSpeed);
        Run("wait 20");
        // Compared to four decimal places, since 0.1 has no exact float value.
        Assert.Equal(0.1f, video.playbackSpeed, 4);
    }

    [Fact]
    public void TheMainMenuShowsTheLogoOnceTogglesSettingsAndLeadsToTheGameAndTheStore()
    {
        ToGameWorld();
        Assert.True(GameObject.Find("Logo").GetComponent<Animation>().IsPlaying("Logo_FadeOut"));
        Run("click MainMenuPanelController.OnSettings");
        Assert.True(Active("SettingsPanel"));
        Run("click MainMenuPanelController.OnSettings");
        Assert.False(Active("SettingsPanel"));
        // The tutorial flag is set directly, as ReturningPlayer does, before GoHome.
        GlobalControl.GCtutorialCompleted = true;
        Run("click MainMenuPanelController.GoHome", "wait 1");
        Assert.False(Active("Logo"));
        Assert.True(Active("CharacterCanvas"));
        // Retry needs two frames before Santa(Clone) exists and playgameWorld is true.
        Run("click MainMenuPanelController.OnRetryButton", "wait 2");
        Assert.True(Active("Santa(Clone)") && Game.playgameWorld);
        Assert.False(Active("CharacterCanvas"));
        Run("click MainMenuPanelController.OnPlayButton", "wait 1");
        Assert.True(Active("CharacterCanvas"));
        Run("click MainMenuPanelController.PressStore", "wait 1");
        Assert.Equal("Store", Scene);
    }

    [Fact]
    public void PauseOpensTheMenuAndResumeCountsDownAndRestoresTheSound()
    {
        StartRun();
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        // Ten frames open the pause panel. Time stops and the music is muted.
        Run("click MainMenuPanelController.OnPauseOpenMenu", "wait 10");
        Assert.True(Active("PausePanel") && music.mute);
        Assert.Equal(0, Time.timeScale);
        Run("click MainMenuPanelController.OnResume");
        // Resume starts a countdown that shows "3" first. After 160 frames the pause panel is gone
        // and time runs again.
        Assert.Equal("3", Label("ResumeCountdown"));
        Run("wait 160");
        Assert.False(Active("PausePanel"));
        Assert.True(Active("GamePlayPanel") && !music.mute);
        Assert.Equal(1, Time.timeScale);
        // The "pause" command broadcasts OnApplicationPause(true), which opens the same panel.
        // "resume" sends false and goes through the same countdown.
        Run("pause", "wait 10");
        Assert.True(Active("PausePanel"));
        Run("resume", "wait 160");
        Assert.False(Active("PausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheBackButtonClosesSettingsResumesAPauseAndGoesHomeAfterDeath()
    {
        StartRun();
        AndroidBack back = Find<AndroidBack>();
        // AndroidBack's state 2 makes back call OnSettings, which closes the open panel. The state
        // then returns to 0.
        Run("click MainMenuPanelController.OnSettings", "back");
        Assert.False(Active("SettingsPanel"));
        Assert.Equal(0, back.state);
        // During a pause, back calls OnResume, so the countdown panel shows instead of the menu.
        Run("click MainMenuPanelController.OnPauseOpenMenu", "wait 10", "back");
        Assert.True(Active("ResumeCountdownPanel"));
        Run("wait 160", "back");
        Assert.False(Active("SettingsPanel") || Active("PausePanel"));
        GameMode game = Game;
        DieWith(1);
        // The game over leaves AndroidBack in state 3, so the next back calls GoHome.
        Assert.Equal(3, back.state);
        Run("back", "wait 1");
        // A different GameMode shows that GoHome rebuilt the scene.
        Assert.NotSame(game, Game);
        Assert.True(Active("CharacterCanvas"));
    }

    [Fact]
    public void AReturningPlayersRunStartsFromTheCharacterCanvas()
    {
        ReturningPlayer();
        GameObject tile = GameObject.Find("FirstTile(Clone)");
        float z = tile.transform.position.z;
        Run("wait 10");
        // Before ChangeScene.Change the first tile stays still. Afterwards it moves more than 2
        // along z.
        Assert.Equal(z, tile.transform.position.z);
        Run("click ChangeScene.Change", "wait 10", "left", "wait 15");
        Assert.False(Active("CharacterCanvas"));
        Assert.True(tile.transform.position.z > z + 2);
        // "left" moves the player to the lane at x = -1 within 15 frames, checked to two decimals.
        Assert.Equal(-1, GameObject.Find("PlayerController").transform.position.x, 2);
        Spawn(2, 3); // a blocker in the left lane
        Run("wait 60");
        // Dying on the left-lane blocker reports the score exactly once.
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("ReportScore"));
        Run("click MainMenuPanelController.PressStore", "click StoreController.OnBackButton", "click ChangeScene.Menu", "wait 1");
        Assert.Equal("GameWorld", Scene);
    }

    [Fact]
    public void APaidNoAdsPurchaseInSettingsRemovesAdsSavesItAndShowsPurchased()
    {
        ToSettings();
        Button button = GameObject.Find("RemoveAdsButton").GetComponent<Button>();
        // With StandInStore.paid unset, the purchase grants nothing. The sprite may still be null
        // here, hence sprite?.name.
        Run("click CalltheFunction.PassRemoveAdId");
        Assert.False(GlobalControl.hasbroughtAdRemove);
        Assert.NotEqual("purchased", button.image.sprite?.name);
        StandInStore.paid = true;
        Run("click CalltheFunction.PassRemoveAdId");
        Assert.True(GlobalControl.hasbroughtAdRemove);
        Assert.True(SaveSystem.LoadPlayer().hasPurchased);
        Assert.Equal("purchased", button.image.sprite.name);
        Run("click SettingsController.AlreadyPurchasedPopupEnable");
        Assert.True(Active("PurchasedPopupPanel"));
        Run("click SettingsController.OnBackButton", "wait 1");
        // No ad is shown on leaving Settings after the purchase, unlike the test below, where
        // leaving shows the fullscreen ad.
        Assert.DoesNotContain("Ad shown", log.ToString());
        Assert.Equal("GameWorld", Scene);
    }

    [Fact]
    public void SettingsTogglesFlipTheSoundAndNotificationsAndSaveThem()
    {
        ToSettings();
        AudioSource click = GameObject.Find("ButtonClick").GetComponent<AudioSource>();
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        // OnMusic toggles the sound effects and OnSounds the music, as the assertions show. Each
        // change is also saved.
        Run("click SettingsController.OnMusic");
        Assert.True(GlobalControl.sfxMute && click.mute && SaveSystem.LoadPlayer().isMuteSFX);
        Assert.Equal("sfx_mute", GameObject.Find("SfxButton").GetComponent<Image>().sprite.name);
        Run("click SettingsController.OnMusic", "click SettingsController.OnSounds");
        Assert.False(GlobalControl.sfxMute || click.mute);
        Assert.True(GlobalControl.bgMute && music.mute && SaveSystem.LoadPlayer().isMuteBGMusic);
        Assert.Equal("music_mute", GameObject.Find("MusicButton").GetComponent<Image>().sprite.name);
        // The first switch turns notifications on and the second turns them off. The log is
        // checked after both, so it holds whichever switch cleared them.
        Run("click SettingsController.NotificatioButtonSwitch");
        Assert.True(GlobalControl.GCPushNotificationCheck);
        Run("click SettingsController.NotificatioButtonSwitch");
        Assert.False(GlobalControl.GCPushNotificationCheck);
        Assert.Contains("notifications cleared", log.ToString());
    }

    [Fact]
    public void SettingsLinksMailRestoreAndBackWithAnAd()
    {
        ToSettings();
        Run("click SettingsController.OpenInstagramLink", "click SettingsController.EmailUs", "click SettingsController.RestorePurchases",
            "click SettingsController.AlreadyPurchasedPopupEnable");
        Assert.Contains("OpenURL: https://www.instagram.com/", log.ToString());
        Assert.Contains("OpenURL: mailto:support@pellalor.example?subject=Whacky%20Winter%20Feedback&body=", log.ToString());
        // Restoring fails on this platform, and with nothing bought the popup does not open.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
        Assert.False(Active("PurchasedPopupPanel"));
        Run("click SettingsController.OnBackButton", "wait 1");
        Assert.Contains("Ad shown: fullscreen", log.ToString());
        Assert.Equal("GameWorld", Scene);
    }

    [Fact]
    public void TheCreditsGoBackToSettings()
    {
        ToSettings();
        Assert.Equal("Settings", Scene);
        // A player on a fresh data path sees "0" presents.
        Assert.Equal("0", Label("SettingsPresents"));
    }

    [Fact]
    public void EffectsPlayAndTheMenuMutesThemAsSet()
    {
        ToGameWorld();
        Run("click SFXPlayer.playjump", "click ButtonClickSound.PlayButtonClickSound");
        Assert.True(Playing("jumpsfx") && Playing("ButtonClick"));
        // sfxMute is set directly, and SoundStatus applies it: the effects are muted and the music
        // is not.
        GlobalControl.sfxMute = true;
        Run("click MainMenuPanelController.SoundStatus");
        Assert.True(GameObject.Find("ElfSmash").GetComponent<AudioSource>().mute && GameObject.Find("ButtonClick").GetComponent<AudioSource>().mute);
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void TheLeaderboardShowsOnlyWhenSignedInAndGoesBackToTheGame()
    {
        ToGameWorld();
        // Restart clears PLAY_GAMES_SIGNED_IN, so the player starts signed out and the leaderboard
        // UI is not shown.
        Run("click GlobalControl.ShowLeaderboards");
        Assert.DoesNotContain("ShowLeaderboardUI", log.ToString());
        Restart();
        PlayGamesPlatform.signedIn = true;
        // ToGameWorld's frames give sign-in the end of frame at which it answers.
        ToGameWorld();
        Run("click GlobalControl.ShowLeaderboards");
        Assert.Contains("ShowLeaderboardUI: YOUR_LEADERBOARD_ID", log.ToString());
        GameMode game = Game;
        Run("click LeaderboardsController.OnBackButton", "wait 1");
        Assert.NotSame(game, Game);
    }

    [Fact]
    public void AdsShowWhenReadyAndFailWhenNot()
    {
        ToGameWorld();
        AdManager ads = Game.GCAdManager;
        // Ads are ready by default, so neither ad fails and a reward is ready.
        Assert.False(ads.SkippableAd().getAdFailed());
        Assert.False(ads.InterstitialAd().getAdFailed());
        Assert.True(ads.isAdRewardReady());
        Assert.Contains("Ad shown: skippableVideo", log.ToString());
        // With ads not ready, both kinds fail and no reward is ready.
        Advertisement.ready = false;
        Assert.True(ads.SkippableAd().getAdFailed());
        Assert.True(ads.InterstitialAd().getAdFailed());
        Assert.False(ads.isAdRewardReady());
    }

    [Fact]
    public void ARunsEndLogsItsAnalytics()
    {
        StartRun();
        // The skippable weight is set to 0 before the death.
        Game.skippableWeight = 0;
        DieWith(2);
        Run("click GameMode.HighscoreContinue", "click GameMode.TuteRewardContinue");
        Assert.Contains("Analytics: BlockerDeath {blockername=Blocker}", log.ToString());
        Assert.Contains("Analytics: PerRuntime {averageruntime=", log.ToString());
        // Dying with two kills in this run gives an average of 2 presents per run.
        Assert.Equal(2, GlobalControl.GCAvgPresentsPerRun);
        Assert.DoesNotContain("batterytoruntimeratio", log.ToString());
    }
}
