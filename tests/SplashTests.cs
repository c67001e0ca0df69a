/*
 * Checks that the splash scene hands over to MainMenu between 1.9 and 2.1 s.
 */
using UnityEngine;
using Xunit;

public class SplashTests : Play
{
    [Fact]
    public void Splash_opens_the_main_menu_after_nextSceneTime()
    {
        Open("Splash");
        Wait(1.9f);
        Assert.Equal("Splash", Engine.sceneName);
        Wait(0.2f);
        Assert.Equal("MainMenu", Engine.sceneName);
    }
}
