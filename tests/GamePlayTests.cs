/*
 * Plays the GamePlay scene at chosen levels and checks the level flow by advancing simulated time.
 * The tests cover winning, failing by time and by death, pause, the dialog buttons, the level 0
 * tutorial and the weapon, touch pad and camera sensitivity controls. Timings are checked from
 * both sides, with one wait just short of the expected moment and one just past it.
 */
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class GamePlayTests : Play
{
    /// <summary>
    /// The level is chosen through the saved LevelSelected key, which is set before the scene
    /// opens.
    /// </summary>
    static GameManager Level(int level)
    {
        PlayerPrefs.SetInt("LevelSelected", level);
        Open("GamePlay");
        return GameManager.instance;
    }

    static GameObject[] Enemies(GameManager game)
    {
        // Enemies are the children of the active level's enemy parent, in sibling order.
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
        // By 13.9 s after the kills the win dialog is still hidden; by 23.9 s it is up, and the
        // level has paid 1000 cash and unlocked level 3.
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
        // Level 1 starts at 90 s, and the expected text is the remaining time written as
        // minutes:seconds.
        Assert.Equal("1:29", UIManager.instance.timeText.text);
    }

    [Fact]
    public void Level_start_sets_the_selected_level_time_spawn_texture_objective_and_enemies_after_its_cutscene()
    {
        PlayerPrefs.SetInt("SelectedPlayer", 2);
        var game = Level(1);
        Assert.Equal(90, game.currentTime);
        // SelectedPlayer 2 picks playerTextures[2], while level 1 picks playerSpawnPoint[1] and
        // enemy spawn point 1 for the second enemy.
        Assert.Equal(game.playerSpawnPoint[1].position, game.player.transform.position);
        Assert.Same(game.playerTextures[2], game.playerMaterial.mainTexture);
        Assert.Equal("Kill all 2 enemies", UIManager.instance.objectiveText.text);
        Assert.Equal(2, game.enemyNumbers);
        Assert.Equal(game.activeLevelStat.enemySpawnPoint.GetChild(1).position, Enemies(game)[1].transform.position);
        // The cutscene ends between 2.9 and 3.1 s; only then are the player, camera, enemies,
        // objective dialog and controls shown.
        Wait(2.9f);
        Assert.False(game.playerCamera.enabled || game.player.activeSelf || UIManager.instance.playerControls.activeSelf);
        Wait(0.2f);
        Assert.True(game.playerCamera.enabled && game.player.activeSelf && game.activeLevelStat.enemyParent.activeSelf);
        Assert.False(game.activeLevelStat.cutScene.activeSelf);
        Assert.True(UIManager.instance.objectiveDialogue.activeSelf && UIManager.instance.playerControls.activeSelf);
    }

    [Fact]
    public void Time_up_or_the_players_death_fails_the_level()
    {
        Level(2);
        // Level 2 runs out between 58.9 and 59.1 s after the scene opens.
        Wait(58.9f);
        Assert.False(UIManager.instance.loseDialogue.activeSelf);
        Wait(0.2f);
        Assert.True(UIManager.instance.loseDialogue.activeSelf);
        var game = Level(2);
        // Clears the output of the first run, so the single LevelFailed 3 line must come from the
        // death alone.
        Printed();
        game.player.GetComponent<CharacterHealth>().Health = 0;
        // The lose dialog follows the death between 3.9 and 4.1 s later.
        Wait(3.9f);
        Assert.False(UIManager.instance.loseDialogue.activeSelf);
        Wait(0.2f);
        Assert.True(UIManager.instance.loseDialogue.activeSelf);
        Assert.Single(Printed().Split('\n'), l => l.Contains("LevelFailed 3"));
    }

    [Fact]
    public void Pause_stops_the_countdown_and_pending_invokes_until_Resume()
    {
        var game = Level(2);
        foreach (var enemy in Enemies(game)) enemy.GetComponent<CharacterHealth>().Health = 0;
        UIManager.instance.Pause();
        Assert.True(UIManager.instance.pauseDialogue.activeSelf);
        Wait(30);
        // Level 2 starts at 60 s, so after 30 paused seconds the countdown must still read 60 to
        // one decimal place.
        Assert.Equal(60, game.currentTime, 1);
        Assert.False(Enemies(game)[0].GetComponent<bl_MiniMapItem>().iconHidden);
        UIManager.instance.Resume();
        Assert.True(UIManager.instance.pauseBTN.activeSelf && UIManager.instance.playerControls.activeSelf);
        // The icon hiding that follows the kills after about 10 s runs only once time resumes.
        Wait(10.1f);
        Assert.True(Enemies(game)[0].GetComponent<bl_MiniMapItem>().iconHidden);
    }

    [Fact]
    public void Level_buttons_restart_go_to_the_menu_or_next_level_give_one_more_chance_rate_and_move_the_minimap()
    {
        Level(0);
        var ui = UIManager.instance;
        GameManager.instance.OkButton();
        Assert.Equal((1f, 112f), (ui.miniMapRectTransform.anchoredPosition.x, ui.miniMapRectTransform.anchoredPosition.y));
        ui.RateUs_Dialogue();
        ui.RateUs_Yes();
        Assert.Contains("OpenURL: " + ui.ratUsLink, Printed());
        ui.RateUs_No();
        Assert.False(ui.rateUsDialogue.activeSelf);
        ui.Level_Fail();
        // One_More_Chance after a failure hides the lose dialog and gives back the controls and
        // the pause button.
        ui.One_More_Chance();
        Assert.False(ui.loseDialogue.activeSelf);
        Assert.True(ui.playerControls.activeSelf && ui.pauseBTN.activeSelf);
        // From level 0, Next_Level saves LevelSelected 1 and reloads with level 1's 90 s.
        ui.Next_Level();
        Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal(90, GameManager.instance.currentTime);
        UIManager.instance.Pause();
        // Restart from the paused state must set timeScale back to 1 and reload the scene, which
        // gives a new UIManager.
        UIManager.instance.Restart();
        Wait(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(ui, UIManager.instance);
        UIManager.instance.Main_Menu();
        Wait(0.1f);
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void Tutorial_on_level_0_shows_its_prompts_and_stops_time_until_each_is_answered()
    {
        var tutorial = Level(0).player.GetComponent<TutorialScript>();
        // Each prompt holds timeScale at 0 until it is answered; the answers and touches go
        // through Host.Run as named commands.
        Wait(2.1f);
        Assert.True(tutorial.JoystickPanel.activeSelf);
        Assert.False(tutorial.JumpButton.activeSelf || tutorial.AimButton.activeSelf || tutorial.ShootButton.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Run("OkJoystick");
        Wait(2.1f);
        Assert.True(tutorial.NowMoveDialog.activeSelf);
        Host.Run("touch Tutorial Jump");
        Assert.True(tutorial.JumpPanel.activeSelf && tutorial.JumpButton.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Run("OkJump");
        Host.Run("touch Tutorial Aim");
        Assert.True(tutorial.AimPanel.activeSelf && tutorial.AimButton.activeSelf);
        Host.Run("OkAim");
        Wait(6.1f);
        Assert.True(tutorial.ShootPanel.activeSelf && tutorial.ShootButton.activeSelf);
        Host.Run("OkShoot");
        Assert.Equal(1, Time.timeScale);
        // Killing enemy 1 brings up MoveForwardDialog within 0.3 s, and it closes again within a
        // further 3.1 s.
        Host.Run("set Enemy 1 CharacterHealth.Health 0");
        Wait(0.3f);
        Assert.True(tutorial.MoveForwardDialog.activeSelf);
        Wait(3.1f);
        Assert.False(tutorial.MoveForwardDialog.activeSelf);
    }

    [Fact]
    public void Weapon_button_cycles_1_2_3_with_its_sprite()
    {
        Level(2);
        Wait(0.1f);
        var weapon = Find<WeaponButton>();
        var names = "";
        for (int i = 0; i < 3; i++)
        {
            // Starting from weapon 1, three presses give 2, 3 and back to 1, and the sprite is
            // weaponImage[Name - 1].
            weapon.changeWeapon();
            names += weapon.GetComponent<ButtonHandler>().Name;
            Assert.Same(weapon.weaponImage[int.Parse(weapon.GetComponent<ButtonHandler>().Name) - 1], weapon.GetComponent<UnityEngine.UI.Image>().sprite);
        }
        Assert.Equal("231", names);
    }

    [Fact]
    public void Touch_pad_sensitivity_follows_its_slider()
    {
        Level(2);
        var pad = Find<SensitivityControll>();
        pad._slider.value = 0.7f;
        pad.changeSenstivity();
        Assert.Equal((0.7f, 0.7f), (pad.GetComponent<TouchPad>().Xsensitivity, pad.GetComponent<TouchPad>().Ysensitivity));
    }

    [Fact]
    public void Third_person_sensitivity_is_set_after_3_s_and_on_change()
    {
        var input = Level(2).player.GetComponent<ThirdPersonInput>();
        var sensitivity = input.GetComponent<TPInputSenstivity>();
        sensitivity._slider.value = 0.5f;
        Wait(2.9f);
        Assert.Equal(0, input.HorizontalRotateSpeed);
        Wait(0.2f);
        // Speeds are applied only after 3 s: horizontal is the slider times 10 and vertical is
        // half of that, so 0.5 gives 5 and 2.5, and 0.8 gives 8 and 4.
        Assert.Equal((5f, 2.5f), (input.HorizontalRotateSpeed, input.VerticalRotateSpeed));
        sensitivity._slider.value = 0.8f;
        sensitivity.onValueChanged();
        Assert.Equal((8f, 4f), (input.HorizontalRotateSpeed, input.VerticalRotateSpeed));
    }
}
