/*
 * Drives the game through scripted steps passed to Run, whose returned report begins with the
 * active scene and lists state such as KillCount and the active panels, and checks the run through
 * scene objects, the static fields of GameMode and GlobalControl, label texts, played sounds and
 * the save file. Most tests begin with StartRun or ToGameWorld, then set fields such as killCount,
 * skippableWeight or GChighscore directly so that the following steps see that state. DieWith ends
 * a run with a given kill count. The tests then follow the screens in the order the game shows
 * them: the continue offer, the high score panel, the tutorial reward panel and the death panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The run in GameWorld: tutorial, patterns, controls, elves, enemies, game over, continue, death screen.
public class RunTests : GameTest
{
    [Fact]
    public void AScriptedSessionGoesFromTheIntroThroughARunToTheDeathPanel()
    {
        Assert.StartsWith("scene: Intro", Run("wait 1"));
        // Clicking GoBackToGame on the intro loads GameWorld.
        Assert.StartsWith("scene: GameWorld", Run("click SwipeScreenController.GoBackToGame", "wait 30"));
        // After these waits, the x press scores the run's first kill, which the report shows as
        // KillCount: 1.
        Assert.Contains("KillCount: 1", Run("wait 150", "wait 72", "x", "wait 10"));
        Run("right", "wait 15");
        // A single right press from the middle lane reaches x 1, because lanes sit at x -1, 0 and
        // 1.
        Assert.Equal(1, GameObject.Find("PlayerController").transform.position.x, 2);
        // The run ends during this wait, so the report lists the main menu and high score panels
        // as active.
        Assert.Contains("panels: MainMenuPanel, HighScorePanel", Run("wait 65"));
        // Closing the high score panel and then the tutorial reward panel leads to the death
        // panel. That panel shows the run's score of 1, which has also been written as the saved
        // highscore.
        string report = Run("click GameMode.HighscoreContinue", "click GameMode.TuteRewardContinue");
        Assert.Contains("DeathScore: 1", report);
        Assert.Contains("DeathPanel", report);
        Assert.Equal(1, SaveSystem.LoadPlayer().highscore);
    }

    [Fact]
    public void ANewPlayersTutorialRunsToItsEndThenTheNormalRunFollows()
    {
        ToGameWorld();
        // A new player's first run starts with the tutorial pattern active.
        Assert.True(Active("TutorialPattern"));
        Run("wait 150");
        Assert.False(Active("TutorialPattern"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Moving"), g => g.name.StartsWith("Pattern"));
        // GlobalSave writes the completion flag so that LoadPlayer reads it back from the save
        // file.
        GlobalControl.GlobalSave();
        Assert.True(SaveSystem.LoadPlayer().tutorialCompleted);
    }

    [Fact]
    public void DyingInTheTutorialRestartsIt()
    {
        ToGameWorld();
        // Moving left and waiting ends the tutorial run. The tutorial pattern then sits at a
        // negative z again and completion stays false.
        Run("left", "wait 110");
        Assert.True(GameObject.Find("TutorialPattern").transform.position.z < 0);
        Assert.False(GlobalControl.GCtutorialCompleted);
    }

    [Fact]
    public void PatternsMoveAndArePassedOnToTheNextAtTheEnd()
    {
        StartRun();
        // The character is switched off so that only the patterns' own movement is measured.
        Game.activeCharacter.SetActive(false);
        GameObject tile = GameObject.Find("FirstTile(Clone)");
        float z = tile.transform.position.z;
        Run("wait 10");
        // After 10 steps the tile has moved 1 along z, which is 0.1 per step.
        Assert.Equal(z + 1, tile.transform.position.z, 2);
        // A kill count of 20 falls in the medium tier. When the tile reaches its end, the next
        // pattern index picked lies in mediummin..mediummax-1.
        GameMode.killCount = 20;
        Run("wait 100");
        Assert.False(Active("FirstTile(Clone)"));
        Assert.InRange(Game.SPITemp, Game.mediummin, Game.mediummax - 1);
        // NewTop reads "Top " followed by the stored highscore, which is 0 for a new player.
        Assert.Equal("Top 0", Label("NewTop"));
    }

    /// <summary>
    /// Each row gives a kill count and the range of pattern indices SpawnNew may pick, min
    /// inclusive and max exclusive. For example, 5 kills gives 5..9 and 50 gives 20..24. A count of
    /// 200 gives 5..24, which spans several tiers.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 5)]
    [InlineData(5, 5, 10)]
    [InlineData(20, 10, 15)]
    [InlineData(30, 15, 20)]
    [InlineData(50, 20, 25)]
    [InlineData(200, 5, 25)]
    public void TheScorePicksThePatternTier(int kills, int min, int max)
    {
        StartRun();
        GameMode.killCount = kills;
        // The test spawns repeatedly and checks every pick, not just the first.
        for (int i = 0; i < 30; i++)
        {
            Game.SpawnNew();
            Assert.InRange(Game.SPITemp, min, max - 1);
        }
    }

    [Fact]
    public void KeysChangeLaneJumpAndHit()
    {
        StartRun();
        Transform player = GameObject.Find("PlayerController").transform;
        Animation character = Game.activeCharacter.GetComponent<Animation>();
        // The left key moves to the x -1 lane within 15 steps.
        Run("left", "wait 15");
        Assert.Equal(-1, player.position.x, 2);
        // The up key starts the Jump animation and its sound in the same step.
        Run("up");
        Assert.True(character.IsPlaying("Jump"));
        Assert.True(Playing("jumpsfx"));
        Run("wait 60", "x");
        Assert.True(character.IsPlaying("Hit"));
    }

    [Fact]
    public void LaneMovesStopAtTheEdges()
    {
        StartRun();
        Transform player = GameObject.Find("PlayerController").transform;
        // From the middle lane, the second left press has no lane left to move to. Three rights
        // from -1 likewise stop at 1, so presses past an edge change nothing.
        Run("left", "left", "wait 15");
        Assert.Equal(-1, player.position.x, 2);
        Run("right", "right", "right", "wait 30");
        Assert.Equal(1, player.position.x, 2);
    }

    [Fact]
    public void ASwipeChangesLaneAndATapHitsWhereThePlayerIs()
    {
        StartRun();
        Transform player = GameObject.Find("PlayerController").transform;
        // A right swipe moves one lane, like the right key.
        Run("swipe right", "wait 15");
        Assert.Equal(1, player.position.x, 2);
        // A tap plays Hit without moving the player, who stays at x 1.
        Run("wait 60", "tap", "wait 15");
        Assert.Equal(1, player.position.x, 2);
        Assert.True(Game.activeCharacter.GetComponent<Animation>().IsPlaying("Hit"));
    }

    [Fact]
    public void AnElfHitByThePlayerGivesAPointAndAPresentAndShakesTheCamera()
    {
        StartRun();
        Transform cam = Camera.main.transform;
        Vector3 home = cam.localPosition;
        // Pattern 1 placed at z 0 puts an elf where the next x press hits it.
        Spawn(1, 0);
        bool shaken = false;
        Run("x");
        // The camera returns to its home position, so the offset is sampled every step. OR-ing the
        // flag keeps a shake counted after it has ended.
        for (int i = 0; i < 20; i++)
        {
            Run("wait 1");
            shaken |= cam.localPosition.x != home.x;
        }
        // A single hit gives one kill, one present and a KillCount label of "1", and the camera
        // ends back at its home x and y.
        Assert.Equal(1, GameMode.killCount);
        Assert.Equal(1, GlobalControl.GCpresents);
        Assert.Equal("1", Label("KillCount"));
        Assert.True(shaken);
        Assert.Equal(home.x, cam.localPosition.x);
        Assert.Equal(home.y, cam.localPosition.y);
    }

    [Fact]
    public void AnElfReachingThePlayerIsSquashedAndOneOnABlockerDies()
    {
        StartRun();
        // Left unhit, the elf reaches the player within 30 steps and plays the squish sound.
        Spawn(1, 0);
        Run("wait 30");
        Assert.True(Playing("ElfSquish_2"));
        Run("wait 50");
        // A squashed elf scores nothing, and no Target is left in lane 0 ahead of z -3.
        Assert.Equal(0, GameMode.killCount);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Target"), e => e.transform.position.x == 0 && e.transform.position.z > -3);
        GameObject pattern = Spawn(0, -20);
        // The pattern's second Target is moved onto its Blocker's local position and is gone
        // within 15 steps.
        GameObject elf = pattern.transform.GetComponentsInChildren<Target>()[1].gameObject;
        elf.transform.localPosition = pattern.transform.Find("Blocker").localPosition;
        Run("wait 15");
        Assert.DoesNotContain(elf, GameObject.FindGameObjectsWithTag("Target"));
    }

    [Fact]
    public void ABlockerEndsTheRun()
    {
        StartRun();
        // Pattern 0 at z 3 brings a blocker to the player within 20 steps. The run then stops: the
        // character is inactive, playgameWorld is false, the hit sound plays and the death flash
        // runs.
        Spawn(0, 3);
        Run("wait 20");
        Assert.False(Game.activeCharacter.activeSelf);
        Assert.False(Game.playgameWorld);
        Assert.True(Playing("SantaHitBlocker"));
        Assert.True(GameObject.Find("DeathFlash").GetComponent<Animation>().IsPlaying("FlashofDeath"));
    }

    [Fact]
    public void EachEnemyActsAsThePlayerNears()
    {
        StartRun();
        Game.activeCharacter.SetActive(false);
        // Spawns patterns 0 to 8 at z 5.6. For each one, the test takes the transform at index 4
        // of its descendant list as the enemy; index 0 is the pattern itself.
        GameObject[] enemies = Enumerable.Range(0, 9).Select(i => Spawn(i, 5.6f).transform.GetComponentsInChildren<Transform>()[4].gameObject).ToArray();
        // Ten steps bring each enemy into range. Clicking MGP.shoot fires the penguin's shot,
        // which is checked as a Projectile clone.
        Run("wait 10", "click MGP.shoot");
        // Each assertion matches one pattern index to its reaction. Enemy 0 drops below y 2 with
        // the crusher sound. Enemy 1 moves sideways while keeping z -6. Enemy 2 moves forward from
        // z -6. Enemies 3, 4 and 6 enter their attack animator states, and enemy 5 plays its
        // attack animation. Enemy 7 gains a Sleigh child, and the snowman sound plays.
        Assert.True(enemies[0].transform.localPosition.y < 2 && Playing("crusher"));
        Assert.True(enemies[1].transform.localPosition.x > 0 && enemies[1].transform.localPosition.z == -6);
        Assert.True(enemies[2].transform.localPosition.z > -6);
        Assert.True(enemies[3].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Yeti_Attack") && Playing("yeti_growl"));
        Assert.True(enemies[4].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MGP_Hit") && Playing("penguinsquack"));
        Assert.True(Active("Projectile(Clone)") && Playing("PenguinShot"));
        Assert.True(enemies[5].GetComponent<Animation>().IsPlaying("Sneaker_Attack") && Playing("sneaker"));
        Assert.True(enemies[6].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Rudeolp_Triggered") && Playing("reindeer_grunt"));
        Assert.NotNull(enemies[7].transform.Find("Sleigh(Clone)"));
        Assert.True(Playing("Snowman_Audio"));
    }

    [Fact]
    public void ElvesRunAndRudolphChargesOnceTheirTurnEnds()
    {
        StartRun();
        Game.activeCharacter.SetActive(false);
        Transform pattern = Spawn(6, 0).transform;
        Transform elf = pattern.GetComponentInChildren<Target>().transform, rudolph = pattern.GetComponentInChildren<Rudolph>().transform;
        // After 45 steps the elf and Rudolph are still at their starting z values, -3 and -6.
        Run("wait 45");
        Assert.Equal(-3, elf.localPosition.z);
        Assert.Equal(-6, rudolph.localPosition.z);
        // After 30 more steps the elf has moved toward negative z and Rudolph toward positive z,
        // with the gallop sound.
        Run("wait 30");
        Assert.True(elf.localPosition.z < -3);
        Assert.True(rudolph.localPosition.z > -6);
        Assert.True(Playing("reindeer_gallop"));
    }

    [Fact]
    public void TheDeathPanelShowsTheRunsScoreAndTheSave()
    {
        StartRun();
        Game.skippableWeight = 0;
        // A score of 3 beats the new player's top of 0, so the high score panel shows it before
        // the reward and death panels.
        DieWith(3);
        Assert.Contains("ReportScore: 3", log.ToString());
        Assert.True(Active("HighScorePanel"));
        Assert.Equal("3", Label("HighScore"));
        Run("click GameMode.HighscoreContinue");
        Assert.True(Active("TuteRewardPanel"));
        Run("click GameMode.TuteRewardContinue", "wait 1");
        Assert.Equal("3", Label("DeathScore"));
        Assert.Equal("3", Label("EndScore"));
        // Reaching the death panel resets killCount to 0, counts one total run and saves 3 as the
        // highscore.
        Assert.Equal(0, GameMode.killCount);
        Assert.Equal(1, GlobalControl.GCTotalRuns);
        Assert.Equal(3, SaveSystem.LoadPlayer().highscore);
    }

    [Fact]
    public void OnlyAScoreAboveTheTopIsANewTop()
    {
        StartRun();
        GlobalControl.GChighscore = 5;
        GameMode.killCount = 5;
        // A score equal to the top of 5 is not new. The high score panel stays hidden and the
        // death panel shows "Top 5".
        Game.HighScoreCheck();
        Run("wait 1");
        Assert.False(Game.HighScorePanel.activeSelf);
        Assert.True(Active("DeathPanel"));
        Assert.Equal("Top 5", Label("NewTop"));
        GameMode.killCount = 6;
        // A score of 6 beats the top of 5: the panel shows and GChighscore updates at once, before
        // any step runs.
        Game.HighScoreCheck();
        Assert.True(Game.HighScorePanel.activeSelf);
        Assert.Equal(6, GlobalControl.GChighscore);
        Run("wait 1");
        Assert.Equal("New Top", Label("NewTop"));
    }

    [Fact]
    public void AboveTheCapTheRunEndsWithAContinueOffer()
    {
        StartRun();
        Game.skippableWeight = 0;
        // A score of 20 gets no continue offer but 21 does, so the offer needs more than 20.
        DieWith(20);
        Assert.False(Active("ContinuePanel"));
        // Retry starts a fresh run before the second death.
        Run("click MainMenuPanelController.OnRetryButton", "wait 2");
        DieWith(21);
        Assert.True(Active("ContinuePanel"));
        // While the offer is shown the game is paused, with timeScale at 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ARewardedAdContinuesTheRunAfterACountdownWithNearBlockersCleared()
    {
        StartRun();
        DieWith(25);
        Run("click GameMode.WatchRewardedAD");
        Assert.Equal("3", Label("Countdown"));
        // The loop waits until the countdown panel closes, for at most 200 steps.
        for (int i = 0; i < 200 && Active("CountdownPausePanel"); i++) Run("wait 1");
        Assert.True(Game.playgameWorld && Game.activeCharacter.activeSelf);
        // The resumed run has no blocker beyond z -7.5 and keeps its score of 25.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Blocker"), b => b.transform.position.z > -7.5f);
        Assert.Equal(25, GameMode.killCount);
    }

    [Fact]
    public void PayingToContinueNeedsEnoughPresentsThenTheRunGoesOnUntilItsNextDeath()
    {
        StartRun();
        DieWith(25);
        // Nine presents are too few, so the offer stays open. Fifteen presents pay the price of 10
        // and leave 5, and the countdown starts.
        GlobalControl.GCpresents = 9;
        Run("click GameMode.PayWithPresents");
        Assert.True(Active("ContinuePanel"));
        GlobalControl.GCpresents = 15;
        Run("click GameMode.PayWithPresents");
        Assert.Equal(5, GlobalControl.GCpresents);
        Assert.True(Active("CountdownPausePanel"));
        // All moving objects are destroyed so that nothing ends the resumed run during the
        // 300-step wait.
        foreach (GameObject moving in GameObject.FindGameObjectsWithTag("Moving")) Object.Destroy(moving);
        Run("wait 300");
        Assert.True(Game.playgameWorld);
        Assert.False(Active("HighScorePanel") || Active("DeathPanel"));
        // The continue is offered again after a later death.
        DieWith(25);
        Assert.True(Active("ContinuePanel"));
    }

    [Fact]
    public void ClosingTheOfferLeavesTheRunsScoreOnTheDeathPanelWithOrWithoutAnAd()
    {
        StartRun();
        // A top of 30 keeps the score of 25 from being a new top, so closing the offer leads
        // straight to the death panel.
        GlobalControl.GChighscore = 30;
        Game.skippableWeight = 1;
        DieWith(25);
        Run("click GameMode.CloseButton", "wait 300");
        Assert.Contains("Ad shown", log.ToString());
        Assert.False(Active("ContinuePanel"));
        Assert.Equal("25", Label("DeathScore"));
        Assert.Equal(1, GlobalControl.GCTotalRuns);
        Run("click MainMenuPanelController.OnRetryButton", "wait 2");
        // With hasbroughtAdRemove set, closing the offer still shows the run's score of 22 on the
        // death panel.
        Game.hasbroughtAdRemove = true;
        Game.skippableWeight = 1;
        Game.IntOrSkipWeight = 1;
        DieWith(22);
        Run("click GameMode.CloseButton");
        Assert.Equal("22", Label("DeathScore"));
    }

    [Fact]
    public void AnOfferNotTakenCountsDownToTheHighScore()
    {
        StartRun();
        DieWith(25);
        // After 160 steps the offer's countdown label reads "2". After 100 more steps the offer
        // closes by itself and the high score panel opens.
        Run("wait 160");
        Assert.Equal("2", Label("AdCountdown"));
        Run("wait 100");
        Assert.False(Active("ContinuePanel"));
        Assert.True(Active("HighScorePanel"));
    }

    [Fact]
    public void TheDeathScreenGivesABonusOnceSharesAndTriesAgain()
    {
        StartRun();
        Game.skippableWeight = 0;
        GlobalControl.GChighscore = 9;
        DieWith(2);
        // The second bonus click adds nothing: the total is 25 presents and the bonus bar is
        // hidden.
        Run("click GameMode.Deathscreenbonus", "click GameMode.Deathscreenbonus");
        Assert.Equal(25, GlobalControl.GCpresents);
        Assert.False(Active("PresentsAdBar"));
        Run("click GameMode.OnShareClicked");
        // The shared text uses the stored top of 9.
        Assert.Contains("startActivity: ACTION_SEND text/plain I collected 9 presents", log.ToString());
        GameMode game = Game;
        Run("click DeathScreenManager.TryAgain", "wait 1");
        // TryAgain replaces the GameMode instance. The next run's death panel shows that run's own
        // score of 3.
        Assert.NotSame(game, Game);
        Assert.False(Active("DeathPanel"));
        DieWith(3);
        Assert.Equal("3", Label("DeathScore"));
    }

    [Fact]
    public void AnUnreadyAdSkipsTheOfferAndAFailedBonusDisablesItsButton()
    {
        StartRun();
        // With no ad ready, the continue offer is skipped and the run goes straight to the high
        // score panel.
        Advertisement.ready = false;
        DieWith(25);
        Assert.False(Active("ContinuePanel"));
        Assert.True(Active("HighScorePanel"));
        Advertisement.ready = true;
        // A failed bonus ad disables the bonus button.
        Advertisement.result = ShowResult.Failed;
        Run("click GameMode.Deathscreenbonus");
        Assert.False(Game.BonusButton.interactable);
        Run("click MainMenuPanelController.OnRetryButton", "wait 2");
        GlobalControl.GChighscore = 30;
        DieWith(26);
        // Split gives one more piece than there are matches, so comparing the lengths counts the
        // ads shown in between.
        int ads = log.ToString().Split("Ad shown").Length;
        // A failed rewarded ad is still shown, but the run does not resume. The death panel shows
        // 26 and one total run is counted.
        Run("click GameMode.WatchRewardedAD", "wait 300");
        Assert.Equal(ads + 1, log.ToString().Split("Ad shown").Length);
        Assert.False(Game.playgameWorld);
        Assert.Equal("26", Label("DeathScore"));
        Assert.Equal(1, GlobalControl.GCTotalRuns);
    }
}
