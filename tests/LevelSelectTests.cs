/*
 * Runs the level selection scene from saved unlock keys and checks which level buttons are
 * enabled, what selecting them does and where its buttons lead. A saved UnlockLevel1 makes level 1
 * selectable, while level 2 stays locked until it is selected; selecting it unlocks it and shows
 * the award dialog for under 2.6 s. Next opens GamePlay, and back opens VehicleSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : Play
{
    [Fact]
    public void Levels_lock_from_saved_unlocks_an_unlocked_one_is_selected_a_locked_one_unlocks_by_video_and_next_opens_GamePlay()
    {
        PlayerPrefs.SetInt("UnlockLevel1", 1);
        Open("MainMenu");
        Open("LevelSelection");
        var levels = LevelManager.instance;
        Assert.True(levels.levelBTN[1].GetComponent<Button>().interactable);
        Assert.False(levels.levelBTN[1].transform.GetChild(2).gameObject.activeSelf);
        Assert.False(levels.levelBTN[2].GetComponent<Button>().interactable);
        Assert.True(levels.levelBTN[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(levels.next_Button.activeSelf);
        levels.Level_Selected(1);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(levels.selectionOutLine[1].activeSelf && levels.next_Button.activeSelf);
        levels.Level_Selected(2);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel2"));
        Assert.True(levels.levelBTN[2].GetComponent<Button>().interactable);
        Assert.True(levels.awarded_Dialogue.activeSelf);
        Wait(2.6f);
        Assert.False(levels.awarded_Dialogue.activeSelf);
        levels.Next_Scene();
        Wait(0.1f);
        Assert.Equal("GamePlay", Engine.sceneName);
        // The menu object tagged Menu must not follow into GamePlay.
        Assert.Null(GameObject.FindGameObjectWithTag("Menu"));
        Open("LevelSelection");
        LevelManager.instance.BackButton();
        Wait(0.1f);
        Assert.Equal("VehicleSelection", Engine.sceneName);
    }
}
