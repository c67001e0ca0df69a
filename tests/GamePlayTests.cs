using System.Linq;
using CoverShooter;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    static GameManager Level(int level)
    {
        PlayerPrefs.SetInt("LevelSelected", level);
        Open("GamePlay");
        return GameManager.instance;
    }

    static GameObject[] Enemies(GameManager game)
    {
        var parent = game.activeLevelStat.enemyParent.transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void All_enemies_dead_hides_their_icons_wins_after_4_s_and_pays_the_level_once()
    {
        var game = Level(2);
        foreach (var enemy in Enemies(game)) enemy.GetComponent<CharacterHealth>().Health = 0;
        Wait(10.1f);
        Assert.All(Enemies(game), e => Assert.True(e.GetComponent<bl_MiniMapItem>().iconHidden));
        Wait(3.8f);
        Assert.False(UIManager.instance.wonDialogue.activeSelf);
        Wait(10);
        Assert.True(UIManager.instance.wonDialogue.activeSelf);
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel3"));
        Assert.Equal("1000", UIManager.instance.cashText.text);
    }

    [Fact]
    public void Countdown_shows_minutes_and_seconds()
    {
        Level(1);
        Wait(3.5f);
        Assert.Equal("1:29", UIManager.instance.timeText.text);
    }
}
