/*
 * Plays whole levels through Play's helpers and checks what the player sees and what gets stored.
 * It covers each level's opening state, the tutorial's timed intro and steps, the cutscenes that
 * end levels two and four, rewards and unlocks on completion, the cold that fails level three, the
 * pause menu, and the count behind the rate-us panel. Many asserts bracket an event between two
 * close waits, such as 2.9 and 3.1 around a three-second timer, so a small change in a timer
 * breaks them. PlayerPrefs keys such as RateAppear, levelNumber and unlockedLevels are read back
 * to check what a level end saved.
 */
using System.Linq;
using UltimateSurvival;
using UltimateSurvival.Debugging;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Item names in the StatsManager's HotBar container, read fresh on each use.
    /// </summary>
    static string[] HotBar => Get<StartupItems>("StatsManager").Containers["HotBar"].ToArray();
    static string Objective => Get<Text>("Objective").text;

    [Fact]
    public void LevelThreeStartsWithHatchetEveningBoarsAndCold()
    {
        Level(3);
        Assert.True(Shown("Level 3"));
        Assert.Equal(300, Obj("Player").transform.position.x);
        Assert.True(Shown("ObjectivePanel"));
        Assert.Equal("Hunt three boars before the cold gets you", Objective);
        Assert.Equal(new[] { "Stone Hatchet" }, HotBar);
        Assert.Equal(16, Get<TimeOfDay>("TimeOfDay").m_CurrentHour);
        Assert.Equal(3, SceneHost.Objects.Count(o => o.name == "Boar_AI(Clone)" && o.activeInHierarchy));
        Assert.True(Get<HeatBar>("Heat Bar").CheckHeat);
        Assert.Equal("Boar_AI(Clone)", Get<StatsManager>("StatsManager").StatNameToCompleteOn);
        Assert.Equal("Gameplay", SoundManager.Instance.Backend.clip.name);
        // The banner being hidden is read from the captured screen text, not from any object.
        Assert.Contains("ads: hide banner", screen.ToString());
    }

    [Fact]
    public void LevelOneShowsNoObjectiveAndLevelTwoBeeps()
    {
        Level(1);
        Assert.True(Shown("Level 1"));
        Assert.False(Shown("ObjectivePanel"));
        // Level 2 is loaded straight after level 1 in the same test, so its asserts also show that
        // nothing from level 1 carries over.
        Level(2);
        Assert.True(Get<BeepEffect>("Player").enabled);
        Assert.True(Shown("Beeping"));
        Assert.Equal("Find the hatchet and chop three trees", Objective);
        Assert.Equal("Tree", Get<StatsManager>("StatsManager").StatNameToCompleteOn);
    }

    [Fact]
    public void LevelFourOpensOnTheBoatManThenItsObjective()
    {
        Level(4);
        Assert.True(Shown("BoatMan"));
        Assert.False(Shown("ObjectivePanel"));
        Assert.Equal(new[] { "Stone Hatchet" }, HotBar);
        // For the first 5.4 s the boat man's cutscene plays with no objective panel. After that,
        // his triggers are LookAway then Idle and the objective appears.
        Do("wait 5.4");
        Assert.Equal(new[] { "LookAway", "Idle" }, Get<Animator>("BoatMan").triggers);
        Assert.True(Shown("ObjectivePanel"));
        Assert.Equal("Chop three trees", Objective);
    }

    [Fact]
    public void LevelFiveArmsThePlayerAndSendsCannibalsAfterThreeSeconds()
    {
        Level(5);
        Assert.Equal(new[] { "Stone Hatchet", "Assault Rifle" }, HotBar);
        // The cannibals appear between 2.9 s and 3.1 s after the level starts.
        Do("wait 2.9");
        Assert.False(Shown("Cannibals"));
        Do("wait 0.2");
        Assert.True(Shown("Cannibals"));
    }

    [Fact]
    public void TutorialPlaysTheIntroThenWalksThePlayerToTheBeacon()
    {
        Level(1);
        Assert.True(Get<Camera>("Shot 1").enabled);
        Assert.False(Get<Camera>("Player Camera").enabled);
        // Times add up: the planet is gone and Shot 2 is live at 4.4 s, the wind is at 3 and Shot
        // 3 shakes at 13.4 s, Shot 5 and the fall-down trigger come at 24.4 s, and the player
        // camera takes over at 28.4 s with the wind back at 1 and five fades played.
        Do("wait 4.4");
        Assert.False(Shown("Planet"));
        Assert.True(Get<Camera>("Shot 2").enabled);
        Do("wait 9");
        Assert.Equal(3f, Get<WindZone>("Wind Zone").windMain);
        Assert.True(Get<StaticCameraShake>("Shot 3").shakeDuration > 0);
        Do("wait 11");
        Assert.True(Get<Camera>("Shot 5").enabled);
        Assert.Contains("FPSPopFallDownPlane", Get<Animator>("Camera Rig").triggers);
        Do("wait 4");
        Assert.True(Get<Camera>("Player Camera").enabled);
        Assert.Equal(1f, Get<WindZone>("Wind Zone").windMain, 3);
        Assert.Equal(5, Get<Animator>("Fading Panel").triggers.Count);
        Assert.True(Shown("MovePanel"));
        Do("Jump ButtonPressed", "wait 2.1");
        Assert.True(Shown("LookPanel"));
        Do("\"Look Area\" CameraMovementDone", "wait 5.1");
        Assert.True(Shown("MeterPanel"));
        Assert.True(Shown("pickupboar"));
        Do("Interact ButtonPressed", "\"Open Inventory\" ButtonPressed");
        Assert.True(Shown("MeatConsumePanel"));
        Do("\"Open Inventory\" CloseInventoryButton true", "\"Close Inventory\" ButtonPressed");
        Assert.True(Shown("ActivateBecon"));
        // Entering the beacon leads to the completed panel within 3.1 s.
        Do("Beacon OnTriggerEnter Player", "wait 3.1");
        Assert.True(Shown("levelCompleted"));
    }

    [Fact]
    public void EachTutorialStepWaitsForThePlayerAndTheBeaconCountsOnce()
    {
        Level(1);
        // 39 s pass with no move, yet the look panel stays hidden. The step waits for the player
        // to reach the MoveToturial trigger, not for a timer.
        Do("wait 39");
        Assert.False(Shown("LookPanel"));
        Do("MoveToturial OnTriggerEnter Player");
        Assert.False(Shown("MoveToturial"));
        Assert.True(Shown("LookPanel"));
        Do("wait 10");
        Assert.False(Shown("MeterPanel"));
        Do("\"Look Area\" CameraMovementDone", "wait 5.1");
        Assert.True(Shown("MeterPanel"));
        Assert.False(Shown("Open Inventory"));
        Do("Interact ButtonPressed");
        Assert.True(Shown("Open Inventory"));
        Get<LevelManager>("LevelManager").SpawnBeacon(true);
        // The beacon is entered twice, but RateAppear reads 1, so the level end is counted once.
        Do("Beacon OnTriggerEnter Player", "Beacon OnTriggerEnter Player");
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
    }

    [Fact]
    public void TheThirdMatchingStatEndsLevelThreeAndOnlyTheExactMatch()
    {
        Level(3);
        // Two boars and a tree give only two matches, since a tree is not the level's stat, so no
        // completion follows. The third boar completes the level, and a fourth call leaves
        // RateAppear at 1.
        Do("StatsManager StateBasedCompletion Boar_AI(Clone)", "StatsManager StateBasedCompletion Tree", "StatsManager StateBasedCompletion Boar_AI(Clone)", "wait 3.1");
        Assert.False(Shown("levelCompleted"));
        Do("StatsManager StateBasedCompletion Boar_AI(Clone)", "wait 3.1");
        Assert.True(Shown("levelCompleted"));
        Do("StatsManager StateBasedCompletion Boar_AI(Clone)");
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
    }

    [Fact]
    public void LevelTwoEndsThroughItsRainAndFireCutscene()
    {
        Level(2);
        // From the third tree the cutscene runs on game time: rain by 1.4 s, lightning and fire by
        // 5.9 s, RateAppear set between 10.8 s and 11.3 s, and the completed panel between 20.9 s
        // and 21.2 s.
        Do("StatsManager StateBasedCompletion Tree", "StatsManager StateBasedCompletion Tree", "StatsManager StateBasedCompletion Tree", "wait 1.4");
        Assert.True(Shown("RainMesh"));
        Assert.False(Get<Camera>("Player Camera").enabled);
        Do("wait 4.5");
        Assert.True(Shown("LightingStrike"));
        Assert.True(Get<ParticleSystem>("Fire Particles").isPlaying);
        Do("wait 4.9");
        Assert.Equal(0, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 9.6");
        Assert.False(Shown("levelCompleted"));
        Do("wait 0.3");
        Assert.True(Shown("levelCompleted"));
    }

    [Fact]
    public void LevelFourEndsThroughTheBoatCutscene()
    {
        Level(4);
        // After the opening 5.4 s and three trees, the alien shoots by 1.6 s, RateAppear is set by
        // 8.0 s and the panel is up by 11.1 s.
        Do("wait 5.4", "StatsManager StateBasedCompletion Tree", "StatsManager StateBasedCompletion Tree", "StatsManager StateBasedCompletion Tree", "wait 1.6");
        Assert.Equal(new[] { "Shoot" }, Get<Animator>("Alien With Gun").triggers);
        Do("wait 6.4");
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 3.1");
        Assert.True(Shown("levelCompleted"));
    }

    [Fact]
    public void CompletingALevelRewardsClearsStoresAndUnlocksTheNext()
    {
        // A stored Element0 and a consume count of 3 are set up first so the completion can be
        // seen clearing both.
        PlayerPrefs.SetString("Element0", "Apple");
        ConsumptionManager.cosumenumber = 3;
        Level(5);
        Do("StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)");
        // Right after the third cannibal: reward tier 4, CalledFromAnotherScene 1, Element0 read
        // back as empty, consume count 0 and RateAppear 1. The panel itself waits about 3 s, after
        // which time is stopped and level 6 is stored and unlocked.
        Assert.Equal(4, Reward.rewardstogive);
        Assert.Equal(1, CanvasMorpher.CalledFromAnotherScene);
        Assert.Equal("", PlayerPrefs.GetString("Element0"));
        Assert.Equal(0, ConsumptionManager.cosumenumber);
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 2.9");
        Assert.False(Shown("levelCompleted"));
        Do("wait 0.2");
        Assert.True(Shown("levelCompleted"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(6, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(6, PlayerPrefs.GetInt("unlockedLevels"));
    }

    [Fact]
    public void TheRewardTierFollowsTheTimeLeft()
    {
        // Each pass reloads level 5 and waits before the three kills: 10 s gives tier 4, 60 s tier
        // 3 and 100 s tier 2.
        foreach (var (seconds, tier) in new[] { (10, 4), (60, 3), (100, 2) })
        {
            Level(5);
            Do("wait " + seconds, "StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)");
            Assert.Equal(tier, Reward.rewardstogive);
        }
    }

    [Fact]
    public void TheColdFailsLevelThreeAwayFromTheFireOnce()
    {
        Level(3);
        Image heat = Get<Image>("Heat Bar");
        Do("wait 20");
        // The bar reads about 0.6 after 20 s away from the fire, then about 0.2 higher after 10 s
        // at it.
        Assert.InRange(heat.fillAmount, 0.59f, 0.61f);
        Do("Campfire OnTriggerEnter Player", "wait 10");
        Assert.InRange(heat.fillAmount, 0.79f, 0.81f);
        Do("Campfire OnTriggerExit Player", "wait 34");
        // Once away from the fire again, the level fails between 34 s and 35.2 s, seen through
        // RateAppear, and the failed panel follows within 3.1 s.
        Assert.Equal(0, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 1.2");
        Assert.Equal(1, PlayerPrefs.GetInt("RateAppear"));
        Do("wait 3.1");
        Assert.True(Shown("levelFailed"));
        Do("UINController OnRestartClick", "Campfire OnTriggerEnter Player", "wait 20");
        // After a restart, 20 s by the fire keep the bar at exactly 1, so a fresh level starts
        // with no leftover cold.
        Assert.Equal(1f, Get<Image>("Heat Bar").fillAmount);
    }

    [Fact]
    public void PauseResumeSettingsAndMenu()
    {
        // Completed5days is set to 1 and 500 cash is stored so the pause screen has a known score
        // to show.
        PlayerPrefs.SetInt("Completed5days", 1);
        PlayerPrefs.SetInt("PlayerTotalCash", 500);
        Level(5);
        Do("UINController OnPauseClick");
        Assert.True(Shown("gamePaused"));
        Assert.Equal("500", Get<Text>("pausedScoreText").text);
        Assert.Equal(0, Time.timeScale);
        Do("UINController OnButtonControlClick", "UINController OnSteeringControlClick");
        // After the two clicks only Steering is not interactable, which matches the control last
        // chosen and sets isSteeringConrtol.
        Assert.Equal(new[] { true, false, true }, new[] { "Buttons", "Steering", "Accelerometer" }.Select(b => Get<Button>(b).interactable));
        Assert.True(GamePlayValues.isSteeringConrtol);
        Do("UINController OnMusicOnClick");
        Assert.Equal("Music Off", Get<Image>("On").overrideSprite.name);
        Do("UINController OnMoreGamesClick");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=", screen.ToString());
        Do("UINController OnResumeClick");
        Assert.False(Shown("gamePaused"));
        Assert.Equal(1, Time.timeScale);
        Do("UINController OnPauseClick", "UINController OnMenuClick");
        // Going to the menu from pause loads CustomMainMenu and clears the paused flag.
        Assert.Equal("CustomMainMenu", Scene);
        Assert.False(GamePlayValues.isGamePaused);
    }

    [Fact]
    public void RestartAfterACompletionReplaysTheSameLevel()
    {
        CompleteLevelFive();
        Assert.Equal(6, PlayerPrefs.GetInt("levelNumber"));
        Do("UINController OnRestartClick");
        // A restart after completing level 5 replays level 5 and puts levelNumber back from 6 to
        // 5.
        Assert.Equal(5, Get<LevelManager>("LevelManager").CurrentLevel);
        Assert.Equal(5, PlayerPrefs.GetInt("levelNumber"));
        Assert.False(Shown("levelCompleted"));
    }

    [Fact]
    public void NextShowsTheLoadingBarThenTheRewardPanel()
    {
        CompleteLevelFive();
        Do("UINController OnNextClick");
        // Next first shows the loading bar. Within 0.3 s the reward canvas is up with Egg 5.
        Assert.True(Shown("Loading"));
        Do("wait 0.3");
        Assert.True(Shown("Reward Canvas"));
        Assert.True(Shown("Egg 5"));
    }

    [Fact]
    public void AWatchedVideoStoresTheNextLevel()
    {
        Level(2);
        Do("UINController OnNextVideoCompleted ad");
        // A finished video on level 2 stores level 3 as both the next and the unlocked level.
        Assert.Equal(3, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
    }

    [Fact]
    public void LevelEndButtonsLeadToTheRewardsOrTheMenu()
    {
        PlayerPrefs.SetInt("Completed5days", 1);
        CompleteLevelFive();
        // Level five is completed again before each button, since every button leaves the level.
        Do("OpenRewardScene CallingOnLevelComplete");
        Assert.True(Shown("Reward Canvas"));
        CompleteLevelFive();
        Do("MainMneu GoToRewardScene");
        Assert.True(Shown("Claiming Canvas"));
        CompleteLevelFive();
        Do("MainMneu GoToMainMenu");
        Assert.Equal("CustomMainMenu", Scene);
    }

    [Fact]
    public void TheBeepQuickensNearTheHatchet()
    {
        Level(2);
        Do("wait 0.1");
        // Expected beep values by player position: 4 at the start, 9 at x = 225, 0.2 at x = 180.1
        // and 0 at x = 300. The Beeping animator's speed follows the start value.
        Assert.Equal(4f, BeepEffect.T, 3);
        Assert.Equal(4f, Get<Animator>("Beeping").speed, 3);
        Obj("Player").transform.position = new Vector3(225, 0, 0);
        Do("wait 0.1");
        Assert.Equal(9f, BeepEffect.T, 3);
        Obj("Player").transform.position = new Vector3(180.1f, 0, 0);
        Do("wait 0.1");
        Assert.Equal(0.2f, BeepEffect.T, 3);
        Obj("Player").transform.position = new Vector3(300, 0, 0);
        Do("wait 0.1");
        Assert.Equal(0f, BeepEffect.T);
    }

    [Fact]
    public void TheDragPanelShowsOnceTheAxeIsPickedUpAndTheInventoryOpened()
    {
        Level(2);
        Do("\"Open Inventory\" ButtonPressed", "wait 0.1");
        // Opening the inventory alone is not enough. The panel shows only once both the axe pickup
        // and the hatchet-found flags are set.
        Assert.False(Shown("DragingToturialPanel"));
        Do("UIManager PickedAxe true", "LevelManager HatchetFound true", "\"Open Inventory\" ButtonPressed", "wait 0.1");
        Assert.True(Shown("DragingToturialPanel"));
    }

    [Fact]
    public void TheThirdEndShowsRateUsAndTheLinkStopsTheCount()
    {
        Level(3);
        Do("LevelManager LevelFailed");
        Level(3);
        Do("LevelManager LevelCompleted");
        // A fail and a completion make two level ends without the panel. The third end shows it.
        Assert.False(Shown("RateUsPanel"));
        Level(3);
        Do("LevelManager LevelFailed");
        Assert.True(Shown("RateUsPanel"));
        Do("LevelManager rateUsLink");
        Assert.Contains("open https://play.google.com/store/apps/details?id=", screen.ToString());
        Assert.False(Shown("RateUsPanel"));
        Do("LevelManager LevelCompleted");
        // After the link is followed, one more completion leaves RateAppear at 3, so the count has
        // stopped.
        Assert.Equal(3, PlayerPrefs.GetInt("RateAppear"));
    }
}
