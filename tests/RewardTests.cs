/*
 * Tests that drive the RewardsScene: daily cards and their claims, reward picks by random roll,
 * level-reward eggs and the slots that cost cash, items consumed into the next level, the master
 * list saved in PlayerPrefs, and the daily check against a time server. Rolls is set as
 * Random.source to fix the picks. CanvasMorpher.CalledFromAnotherScene is set before launch to
 * choose how the scene opens; 1 shows the eggs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Xunit;

public class RewardTests : Play
{
    [Fact]
    public void TodaysCardPaysOnClaimAndTheMenuButtonLeadsBack()
    {
        // A stored time of now marks today's card, so card 1 opens and card 2 stays locked.
        PlayerPrefs.SetString("PreviousRewardDateTime", DateTime.Now.ToString());
        // The first roll of 100 makes card 1 the Assault Rifle, as the roll test confirms; every
        // later roll is its range's lowest.
        Random.source = new Rolls(100, 0);
        Game.Launch("RewardsScene");
        Assert.Equal("Assault Rifle", Get<RawImage>("Card 1 Reward").texture.name);
        Assert.False(Shown("Card 1 Locked"));
        Assert.True(Shown("Card 2 Locked"));
        Do("DailyReward Claimed");
        Assert.True(Shown("Card 1 Reward"));
        Assert.Equal(1, PlayerPrefs.GetInt("Assault Rifle"));
        Assert.True(Shown("Main Menu Button"));
        Do("DailyReward GoToMainMenu");
        Assert.True(Shown("Loading"));
        Do("wait 0.3");
        Assert.Equal("CustomMainMenu", Scene);
    }

    [Fact]
    public void FiveDailyClaimsOfCashCompleteTheFiveDays()
    {
        // With no queued rolls every draw is its range's lowest, so each day's card pays cash.
        for (int day = 1; day <= 5; day++)
        {
            Game.Launch("RewardsScene");
            Do("DailyReward Claimed");
            if (day == 3)
                Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(i => Shown("Card " + i + " Collected")));
        }
        // Five claims of 250 cash each add up to 1250.
        Assert.Equal(1250, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(5, PlayerPrefs.GetInt("DRSNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("Completed5days"));
    }

    [Fact]
    public void RollsOfOneSeventyAndNinetyEightFallToCommonAndOnlyAHundredIsEpic()
    {
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        // Rolls at and between the bounds of 1 to 70, 71, 98, 99 and 100 pin each band: 98 still
        // gives cash, and only 100 gives the Assault Rifle.
        int[] rolls = { 1, 70, 98, 71, 99, 100 };
        string[] expected = { "CASH", "CASH", "CASH", "Canteen", "Bow", "Assault Rifle" };
        var daily = Get<DailyReward>("DailyReward");
        // Each Rolls holds a single queued value, so each call draws exactly the roll under test.
        Assert.Equal(expected, rolls.Select(r => { Random.source = new Rolls(r); return daily.GiveDailyRewardTexture().name; }));
        var reward = Get<Reward>("Reward");
        // GLR starts empty so that only these six picks are compared, and GenerateRewards, given
        // the same rolls, must agree with the daily draw.
        reward.GLR = new List<RewardItems>();
        foreach (int r in rolls) reward.GenerateRewards(r);
        Assert.Equal(expected, reward.GLR.Select(i => i.name));
    }

    [Fact]
    public void LevelRewardEggsPayOnceAndLockedSlotsOpenForCash()
    {
        CanvasMorpher.CalledFromAnotherScene = 1;
        // Three rewards open slots 1 to 3, and slots 4 and 5 keep their locking Card.
        Reward.rewardstogive = 3;
        // With these two rolls, egg 1 holds an Apple.
        Random.source = new Rolls(50, 1);
        Game.Launch("RewardsScene");
        Do("wait 0.1");
        Assert.True(Enumerable.Range(1, 5).All(i => Shown("Egg " + i)));
        Assert.Equal("Apple", Get<Renderer>("Egg 1 Part 6").material.mainTexture.name);
        UnlockReward[] slots = Enumerable.Range(1, 5).Select(i => Get<UnlockReward>("Slot " + i)).ToArray();
        Assert.Equal(new[] { false, false, false, true, true }, slots.Select(s => s.Card.activeSelf));
        // Egg 1 clicked twice pays only once, and egg 2 pays the 250 cash shown.
        Do("\"Egg 1\" OnMouseDown", "\"Egg 1\" OnMouseDown", "\"Egg 2\" OnMouseDown");
        Assert.Equal(1, PlayerPrefs.GetInt("Apple"));
        Assert.Equal("250", Get<Text>("Cash").text);
        // With 250 cash the slot stays locked and nothing is taken.
        Do("\"Slot 4\" OpenCheckMoney");
        Assert.True(slots[3].Card.activeSelf);
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
        // From 1250, opening slot 4 takes 1000, leaving 250, and shows its Box.
        PlayerPrefs.SetInt("Cash", 1250);
        Do("\"Slot 4\" OpenCheckMoney");
        Assert.False(slots[3].Card.activeSelf);
        Assert.True(slots[3].Box.activeSelf);
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void ClaimingPutsUpToThreeStockedItemsIntoTheNextLevel()
    {
        PlayerPrefs.SetInt("Apple", 2);
        PlayerPrefs.SetInt("Bow", 2);
        CanvasMorpher.CalledFromAnotherScene = 1;
        Game.Launch("RewardsScene");
        // The claiming canvas opens inside RewardsScene, with no scene change.
        Do("CanvasMorpher LoadClaimingCanvas", "wait 0.3");
        Assert.Equal("RewardsScene", Scene);
        Assert.True(Shown("Claiming Canvas"));
        Assert.Equal("2", Get<Text>("Apple Count").text);
        // There are no Bandages in stock, so consuming one only raises a toast.
        Do("\"Consume Bandage\" Consume");
        Assert.Contains("toast Nothing To Consume", screen.ToString());
        // Only three places exist, so the fourth request, the second Bow, is refused and one Bow
        // stays in stock.
        Do("\"Consume Apple\" Consume", "\"Consume Apple\" Consume", "\"Consume Bow\" Consume", "\"Consume Bow\" Consume");
        Assert.Equal(new[] { "Apple", "Apple", "Bow" }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("Element" + i)));
        Assert.Equal(1, PlayerPrefs.GetInt("Bow"));
        Assert.Equal("3", Get<Text>("Consumed").text);
        Assert.Equal("0", Get<Text>("Apple Count").text);
        Do("CanvasMorpher OpenRewardForDaiyReward");
        Assert.True(Shown("Egg 1"));
        Assert.False(Shown("Egg 2"));
        // The next level starts with the three consumed items in its Inventory container.
        Level(2);
        Assert.Equal(new[] { "Apple", "Apple", "Bow" }, Get<UltimateSurvival.Debugging.StartupItems>("StatsManager").Containers["Inventory"]);
    }

    [Fact]
    public void TheMasterListIsSavedAsJsonAndLoadedByTheNextReward()
    {
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        Do("Reward AddToMasterList Apple Apple");
        Assert.Matches("^{\"SavedListFile\":\\[{\"name\":\"Apple\",\"tex\":{\"instanceID\":\\d+}}\\]}$", PlayerPrefs.GetString("MasterList"));
        // As saved by an earlier run, whose texture IDs this run never gave out.
        PlayerPrefs.SetString("MasterList", "{\"SavedListFile\":[{\"name\":\"Apple\",\"tex\":{\"instanceID\":41872}}]}");
        // On the next launch the saved Apple is matched to the scene's own texture, even though ID
        // 41872 was never given out in this run.
        Game.Launch("RewardsScene");
        Assert.Same(Get<Reward>("Reward").CommonItem[1].tex, Reward.MasterList.Single().tex);
        Do("Reward ClearAllData");
        Assert.Equal("", PlayerPrefs.GetString("MasterList"));
        // Quitting must not write the cleared list back.
        Do("quit");
        Assert.DoesNotContain("Apple", PlayerPrefs.GetString("MasterList"));
    }

    [Fact]
    public void TheDailyRewardTakesItsTimeFromTheServer()
    {
        // Web requests go through a proxy at the local TimeServer's port.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", new TimeServer().Port);
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        Do("DailyReward IniDailyReward");
        Assert.InRange(Convert.ToDateTime(PlayerPrefs.GetString("PreviousRewardDateTime")), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        Assert.Equal(0, PlayerPrefs.GetInt("SequenceIndex"));
        // After a claim dated yesterday, index 3 moves to 4 and index 5 wraps to 0.
        foreach (var (index, next) in new[] { (3, 4), (5, 0) })
        {
            PlayerPrefs.SetString("PreviousRewardDateTime", DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetInt("SequenceIndex", index);
            Do("DailyReward IniDailyReward");
            Assert.Equal(next, PlayerPrefs.GetInt("SequenceIndex"));
        }
    }

    [Fact]
    public void WithoutAnAnswerTheDailyRewardChangesNothing()
    {
        // Port 0 obtains a free port; the listener is stopped at once, so nothing answers there.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port);
        closed.Stop();
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        // A snapshot of every pref, so the test can show that a failed request changes none of
        // them.
        string before = PlayerPrefs.Describe();
        Do("DailyReward IniDailyReward");
        Assert.Contains("Cannt Connect To The Servers", log.ToString());
        Assert.Equal(before, PlayerPrefs.Describe());
    }
}
