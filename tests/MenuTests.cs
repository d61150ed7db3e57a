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
        Do("wait 0.2");
        Assert.Equal("CustomMainMenu", Scene);
    }
}
