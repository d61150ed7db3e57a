/*
 * Tests that drive the splash, main menu and level-selection scenes from cleared PlayerPrefs
 * through Play's Game.Launch and Do commands. They check the scene reached, the lines the game
 * writes to the console (held in screen) and the PlayerPrefs left behind. Most tests set
 * Completed5days to 1 before launching the menu, and the daily-check test shows that a launch then
 * stays on CustomMainMenu.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashPlaysTheMovieThenLoadsTheMainMenu()
    {
        PlayerPrefs.SetInt("Completed5days", 1);
        Game.Launch("Splash");
        Assert.Contains("movie Splash.mp4", screen.ToString());
        // The splash has to hand over to the menu within 0.2 seconds of game time.
        Do("wait 0.2");
        Assert.Equal("CustomMainMenu", Scene);
    }

    [Fact]
    public void FirstLaunchStoresTheDateAndOpensTheDailyPanelOnceADay()
    {
        Game.Launch("CustomMainMenu");
        Assert.Contains("ads: banner banner", screen.ToString());
        // The stored value is today's date at midnight, written in the current culture's
        // DateTime.ToString format.
        Assert.Equal(DateTime.Now.Date.ToString(), PlayerPrefs.GetString("PreviousRewardDateTime"));
        Assert.True(Shown("Daily Canvas"));
        // A second launch on the same day must stay on the menu.
        Game.Launch("CustomMainMenu");
        Assert.Equal("CustomMainMenu", Scene);
        Assert.Equal("Menu", SoundManager.Instance.Backend.clip.name);
    }

    [Fact]
    public void TheDailyCheckWantsALaterDayAndStopsAfterFiveDays()
    {
        // A stored date of tomorrow is not earlier than today, so the menu stays put.
        PlayerPrefs.SetString("PreviousRewardDateTime", DateTime.Now.AddDays(1).ToString());
        Game.Launch("CustomMainMenu");
        Assert.Equal("CustomMainMenu", Scene);
        PlayerPrefs.SetString("PreviousRewardDateTime", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("Completed5days", 1);
        Game.Launch("CustomMainMenu");
        Assert.Equal("CustomMainMenu", Scene);
        PlayerPrefs.SetInt("Completed5days", 0);
        Game.Launch("CustomMainMenu");
        Assert.True(Shown("Daily Canvas"));
        // Only the date part is compared, so any time of day stored for today passes.
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("PreviousRewardDateTime")).Date);
    }

    [Fact]
    public void MenuButtons()
    {
        PlayerPrefs.SetInt("Completed5days", 1);
        Game.Launch("CustomMainMenu");
        // ExitGame followed by OnNoClick must leave quitRequested false; only OnYesClick, used
        // later, sets it.
        Do("MainMenu OnMoreAppsClick", "MainMenu ExitGame", "MainMenu OnNoClick");
        Assert.Contains("open market://search?q=pub:", screen.ToString());
        Assert.Contains("ads: show interstitial-selection", screen.ToString());
        Assert.False(SceneHost.quitRequested);
        Do("MainMenu GoToRewardScreen");
        Assert.True(Shown("Claiming Canvas"));
        // Each relaunch resets the menu before the next button is checked.
        Game.Launch("CustomMainMenu");
        Do("MainMenu OnPlayClick");
        Assert.Equal("UILevelSelection", Scene);
        Game.Launch("CustomMainMenu");
        Do("MainMenu OnYesClick");
        Assert.True(SceneHost.quitRequested);
    }

    [Fact]
    public void RemoveAdsAsksBillingAndHidesTheButtonOnceBought()
    {
        PlayerPrefs.SetInt("Completed5days", 1);
        Game.Launch("CustomMainMenu");
        Do("MainMenu CustomRemoveAds");
        // The billing request for this product is not paid, so the button stays.
        Assert.Contains("billing: android.test.purchased not paid", screen.ToString());
        Assert.True(Shown("Remove Ads"));
        // Setting the pref directly stands for a finished purchase, and after 0.1 seconds of game
        // time the button must be gone.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        Do("wait 0.1");
        Assert.False(Shown("Remove Ads"));
    }

    [Fact]
    public void LevelSelectionStartsOnlyAnUnlockedPick()
    {
        Game.Launch("UILevelSelection");
        // With cleared prefs, level 1 is the only unlocked level.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        // Next with no pick, a click on locked level 2, then Next again: nothing loads and
        // levelNumber keeps its default of 0.
        Do("UILevelSelection OnNextClick", "UILevelSelection OnLevelClick 2", "UILevelSelection OnNextClick");
        Assert.False(Shown("Loading"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelNumber"));
        Do("UILevelSelection OnLevelClick 1");
        Assert.True(Obj("Level 1").transform.FindChild("Selected").gameObject.activeSelf);
        Assert.False(Obj("Level 2").transform.FindChild("Selected").gameObject.activeSelf);
        Do("UILevelSelection OnNextClick");
        Assert.True(Shown("Loading"));
        Do("wait 0.3");
        Assert.Equal("Forest", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));
    }

    [Fact]
    public void UnlockedLevelsLoseTheirLockAndTheIconsOpenTheStore()
    {
        // With three levels unlocked, levels 2 and 3 lose their Lock child while levels 4 and 5
        // keep it.
        PlayerPrefs.SetInt("unlockedLevels", 3);
        PlayerPrefs.SetInt("Completed5days", 1);
        Game.Launch("UILevelSelection");
        Assert.Equal(new[] { false, false, true, true }, new[] { 2, 3, 4, 5 }.Select(i => Obj("Level " + i).transform.FindChild("Lock").gameObject.activeSelf));
        Do("UILevelSelection OnLevelClick 3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelNumber"));
        for (int i = 1; i <= 5; i++) Do("UILevelSelection OnImageClicked " + i);
        // Splitting on the link and subtracting one counts its occurrences: one per icon, five in
        // all.
        Assert.Equal(5, screen.ToString().Split("open market://details?id=").Length - 1);
        Do("UILevelSelection OnBackClick");
        Assert.Equal("CustomMainMenu", Scene);
    }
}
