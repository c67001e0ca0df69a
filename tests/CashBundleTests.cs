/*
 * Drives the cash-bundle panel and the in-app purchase buttons through their scenes and checks
 * saved cash, unlock keys and panel state. The first test works through the video bundles: bundle
 * 0 is claimed once for 100, bundle 1 pays 1000 on its third video and bundle 2 pays 5000 on its
 * sixth. The other two tests check two cases: purchases the store declines unlock nothing and take
 * the blackout down, and with Store.acceptsForTest set to true they unlock levels and hide the
 * unlock-all buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CashBundleTests : Play
{
    [Fact]
    public void Cash_bundle_panel_claims_once_pays_bundle_1_after_3_videos_counting_down_and_pays_bundle_2()
    {
        Open("MainMenu");
        MenuManager.instance.Open_More_Rewarded_Dialogue();
        var panel = cashBundlesManager.instance.inApp_GameContent_Script;
        Assert.True(panel.panelMain.activeSelf);
        Wait(0.1f);
        var rewards = Find<rewardsByVideos>();
        Assert.Equal("CLAIM", rewards.texts_[0].text);
        rewards.functionVideo(0);
        // The second claim must pay nothing, so cash stays at 100.
        rewards.functionVideo(0);
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal("CLAIMED", rewards.texts_[0].text);
        Assert.False(rewards.buttons[0].GetComponent<Button>().interactable);
        Assert.Equal("100 Cash", panel.confirmCash.text);
        Assert.True(panel.panelConfirmation.activeSelf);
        // Three seconds give the menu's cash text time to reach the saved 100.
        Wait(3);
        Assert.Equal("100", MenuManager.instance.playerCashText.text);
        // Two of bundle 1's three videos pay nothing and leave one to go; the third pays 1000 (100
        // to 1100) and resets the count to three.
        rewards.functionVideo(1);
        rewards.functionVideo(1);
        Assert.Equal("WATCH 1 VIDEOS", rewards.texts_[1].text);
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCash"));
        rewards.functionVideo(1);
        Assert.Equal(1100, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal("WATCH 3 VIDEOS", rewards.texts_[1].text);
        Assert.Equal("1000 Cash", rewards.rewarded_Cash_Text.text);
        // Five videos of bundle 2 pay nothing; the sixth adds 5000, so 1100 becomes 6100.
        for (int i = 0; i < 5; i++) rewards.functionVideo(2);
        Assert.Equal(1100, PlayerPrefs.GetInt("PlayerCash"));
        rewards.functionVideo(2);
        Assert.Equal(6100, PlayerPrefs.GetInt("PlayerCash"));
        Wait(7);
        Assert.Equal("6100", MenuManager.instance.playerCashText.text);
    }

    [Fact]
    public void In_app_offers_on_every_screen_are_declined_take_the_blackout_down_and_unlock_nothing()
    {
        Open("MainMenu");
        MenuManager.instance.Unlock_All_Games();
        var panel = cashBundlesManager.instance.inApp_GameContent_Script;
        panel.ButtonCashIAP(1);
        Assert.False(panel.blackOut.activeSelf);
        // Store.acceptsForTest is left false, so the store declines and no unlock key is set.
        Assert.Equal(0, PlayerPrefs.GetInt("Unlocked_My_Game"));
        Open("LevelSelection");
        LevelManager.instance.Unlock_All_Games();
        LevelManager.instance.Buy_Level_With_INAP(2);
        Assert.False(cashBundlesManager.instance.inApp_GameContent_Script.blackOut.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevel1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Unlocked_My_Game"));
        Open("VehicleSelection");
        VehicleManager.instance.Buy_Vehicle_With_INAP(3);
        Assert.False(cashBundlesManager.instance.inApp_GameContent_Script.blackOut.activeSelf);
        Assert.Contains("Store: product_3 declined", Printed());
    }

    [Fact]
    public void Purchases_the_store_accepts_unlock_the_levels_and_the_whole_game()
    {
        Store.acceptsForTest = true;
        Open("LevelSelection");
        LevelManager.instance.Buy_Level_With_INAP(2);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel2"));
        Assert.True(LevelManager.instance.levelBTN[2].GetComponent<Button>().interactable);
        LevelManager.instance.Unlock_All_Games();
        Open("LevelSelection");
        Assert.False(LevelManager.instance.unlock_All_Level_BTN.activeSelf);
        Open("VehicleSelection");
        Assert.False(VehicleManager.instance.unlock_All_Vehicles_BTN.activeSelf);
    }
}
