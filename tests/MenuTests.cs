/*
 * Opens the main menu and checks its saved cash, free cash, rewarded videos, scene buttons,
 * dialogs, sound toggles and links. Ads, opened links and quitting are seen through printed lines
 * and Engine.quitting, and cash through PlayerPrefs. Timings bracket each scene change and counter
 * animation between one wait and the next.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static MenuManager Menu()
    {
        Open("MainMenu");
        return MenuManager.instance;
    }

    [Fact]
    public void Main_menu_shows_saved_cash_keeps_free_cash_off_once_claimed_requests_ads_and_keeps_its_music()
    {
        PlayerPrefs.SetInt("PlayerCash", 700);
        // OneTime 1 marks free cash as already claimed, so its button starts disabled.
        PlayerPrefs.SetInt("OneTime", 1);
        var menu = Menu();
        Assert.Equal("700", menu.playerCashText.text);
        Assert.False(menu.freeCashBTN.interactable);
        Assert.Contains("interstitial requested", Printed());
        Engine.Load("VehicleSelection");
        // The Menu-tagged object keeps its music playing into VehicleSelection, and coming back
        // from GamePlay must not leave two of them.
        Assert.True(GameObject.FindGameObjectWithTag("Menu").GetComponent<AudioSource>().isPlaying);
        Menu().Training_Scene();
        Wait(1.1f);
        UIManager.instance.Main_Menu();
        Wait(0.1f);
        Assert.Single(Engine.objects, o => o.tag == "Menu");
    }

    [Fact]
    public void Play_opens_the_vehicle_shop_after_the_loading_wait_and_Training_opens_GamePlay()
    {
        var menu = Menu();
        menu.Next_Scene();
        // Loading shows at once, but the scene changes only between 0.9 and 1.1 s.
        Wait(0.9f);
        Assert.True(menu.loading.activeSelf);
        Assert.Equal("MainMenu", Engine.sceneName);
        Wait(0.2f);
        Assert.Equal("VehicleSelection", Engine.sceneName);
        Menu().Training_Scene();
        Wait(1.1f);
        Assert.Equal("GamePlay", Engine.sceneName);
    }

    [Fact]
    public void Free_cash_pays_500_once_turns_the_button_off_and_animates_the_counter()
    {
        var menu = Menu();
        menu.FreeCash();
        menu.FreeCash();
        Assert.Equal(500, PlayerPrefs.GetInt("PlayerCash"));
        Assert.False(menu.freeCashBTN.interactable);
        Assert.True(menu.awardedDialogue.activeSelf);
        Wait(3.2f);
        Assert.False(menu.awardedDialogue.activeSelf);
        // At 3.2 s the counter is still climbing toward 500, and it has arrived by 4.2 s.
        Assert.InRange(int.Parse(menu.playerCashText.text), 401, 495);
        Wait(1);
        Assert.Equal("500", menu.playerCashText.text);
    }

    [Fact]
    public void Rewarded_video_pays_100_and_each_bundle_pays_only_at_its_count_then_resets()
    {
        var menu = Menu();
        menu.Show_One_Rewarded_Video();
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal("100 Cash", menu.rewardedCashText.text);
        // Index 0 of both arrays is unused; bundle 1 pays 500 on its 2nd video, bundle 2 pays 1000
        // on its 4th and bundle 3 pays 5000 on its 6th.
        int[] videos = { 0, 2, 4, 6 }, pays = { 0, 500, 1000, 5000 };
        for (int bundle = 1; bundle <= 3; bundle++)
        {
            menu.Set_Rewarded_Video_Num(bundle);
            int before = PlayerPrefs.GetInt("PlayerCash");
            for (int i = 1; i < videos[bundle]; i++) menu.Show_More_Rewarded_Video();
            Assert.Equal(before, PlayerPrefs.GetInt("PlayerCash"));
            menu.Show_More_Rewarded_Video();
            Assert.Equal(before + pays[bundle], PlayerPrefs.GetInt("PlayerCash"));
            Assert.Equal(pays[bundle] + " Cash", menu.rewardedCashText.text);
            // A paid bundle sets its AniVideo count back to 0.
            Assert.Equal(0, PlayerPrefs.GetInt("AniVideo" + bundle));
        }
    }

    [Fact]
    public void Settings_and_the_exit_dialog_show_an_interstitial_and_Quit_ends_the_game()
    {
        var menu = Menu();
        Printed();
        menu.Settings();
        Assert.True(menu.settingDialogue.activeSelf);
        Assert.Contains("interstitial shown", Printed());
        // The rate-us dialog opens without an interstitial, while the exit dialog, which is the
        // menu's last child, shows one.
        menu.Enable_GameObject(menu.rateUsDialogue);
        Assert.DoesNotContain("interstitial shown", Printed());
        var exit = menu.transform.GetChild(menu.transform.childCount - 1).gameObject;
        menu.Enable_GameObject(exit);
        Assert.True(exit.activeSelf);
        Assert.Contains("interstitial shown", Printed());
        menu.Quit();
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void Sound_and_music_toggle_through_the_mixer_both_ways_with_the_button_sprites()
    {
        var menu = Menu();
        float vFX, vM;
        menu.Sound_Fx_On_Off();
        menu.Music_Fx_Off();
        menu.audioMixer.GetFloat("vFX", out vFX);
        menu.audioMixer.GetFloat("vM", out vM);
        // Off sets both mixer levels to -88; on restores vFX to 2 and vM to -8.
        Assert.Equal((-88f, -88f), (vFX, vM));
        Assert.Same(menu.OffBTN, menu.soundBTN.GetComponent<Image>().sprite);
        Assert.Same(menu.OffBTN, menu.musicBTN.GetComponent<Image>().sprite);
        menu.Sound_Fx_On_Off();
        menu.Music_Fx_Off();
        menu.audioMixer.GetFloat("vFX", out vFX);
        menu.audioMixer.GetFloat("vM", out vM);
        Assert.Equal((2f, -8f), (vFX, vM));
        Assert.Same(menu.OnBTN, menu.soundBTN.GetComponent<Image>().sprite);
        Assert.Same(menu.OnBTN, menu.musicBTN.GetComponent<Image>().sprite);
    }

    [Fact]
    public void Rate_us_opens_its_link_but_an_empty_one_opens_nothing_and_more_apps_opens_its_link()
    {
        var menu = Menu();
        menu.RateUsDialogue();
        Assert.True(menu.rateUsDialogue.activeSelf);
        menu.RateUs_Yes();
        menu.More_Apps();
        var opened = Printed();
        Assert.Contains("OpenURL: " + menu.rateUsLink, opened);
        Assert.Contains("OpenURL: " + menu.moreAppsLink, opened);
        // With an empty rate link, RateUs_Yes opens nothing.
        menu.rateUsLink = "";
        menu.RateUs_Yes();
        Assert.DoesNotContain("OpenURL", Printed());
        menu.RateUs_No();
        Assert.False(menu.rateUsDialogue.activeSelf);
    }
}
