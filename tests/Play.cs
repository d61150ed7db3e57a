using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes from cleared PlayerPrefs and game statics.
public abstract class Play : System.IDisposable
{
    protected readonly StringWriter screen = new StringWriter();
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        CanvasMorpher.CalledFromAnotherScene = 0;
        GamePlayValues.isGamePaused = GamePlayValues.islevelCompleted = GamePlayValues.isLevelFailed = false;
        GamePlayValues.isMusicOn = true;
        ConsumptionManager.cosumenumber = 0;
        Reward.rewardstogive = 0;
        Time.timeScale = 1;
        SceneHost.errors.Clear();
        SceneHost.quitRequested = false;
        Random.source = new Rolls();
        System.Console.SetOut(screen);
        Debug.output = log;
    }

    // No script ran into an error.
    public void Dispose() => Assert.Empty(SceneHost.errors);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Run(command);
    }

    protected static void Level(int level)
    {
        PlayerPrefs.SetInt("levelNumber", level);
        Game.Launch("Forest");
    }

    // Ends level 5 at once through its stat goal; the completed panel shows 3 s later.
    protected static void CompleteLevelFive()
    {
        Level(5);
        Do("StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)", "StatsManager StateBasedCompletion Cannibal_AI(Clone)", "wait 3.1");
    }

    // Any object of the scene, shown or not.
    protected static GameObject Obj(string name) => SceneHost.Objects.First(o => o.name == name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Scene => Application.loadedLevel switch { 0 => "Splash", 1 => "CustomMainMenu", 2 => "UILevelSelection", 3 => "Forest", _ => "RewardsScene" };
}

// Random rolls in the given order, then the lowest value of each range.
public class Rolls : System.Random
{
    readonly System.Collections.Generic.Queue<int> rolls;
    public Rolls(params int[] rolls) { this.rolls = new System.Collections.Generic.Queue<int>(rolls); }
    public override int Next(int minValue, int maxValue) => rolls.Count > 0 ? rolls.Dequeue() : minValue;
}
