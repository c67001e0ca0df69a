/*
 * Opens the vehicle selection scene and checks browsing, buying and selecting vehicles, the cash
 * rewards and the wheel demo. The shop has three vehicles, with index 0 free and index 1 priced
 * 1000, and PlayerPrefs holds the cash and the UnlockPlayer keys. Time is advanced so that tyres
 * turn, counters animate and held arrow keys spin the wheel.
 */
using UnityEngine;
using Xunit;

public class VehicleShopTests : Play
{
    static VehicleManager Shop()
    {
        Open("VehicleSelection");
        return VehicleManager.instance;
    }

    [Fact]
    public void Browsing_shows_one_vehicle_its_price_arrows_but_at_the_ends_and_buy_only_for_unowned_with_tyres_turning()
    {
        var shop = Shop();
        var tyre = shop.players[0].GetComponent<TyreRotation>().tyreRotation[0];
        Wait(0.25f);
        // After 0.25 s the first vehicle's tyre has turned away from identity.
        Assert.NotEqual(Quaternion.identity, tyre.rotation);
        Assert.False(shop.leftBTN.activeSelf);
        Assert.False(shop.buyBTN.activeSelf);
        shop.Right();
        Assert.Equal((false, true, true), (shop.players[0].activeSelf, shop.players[1].activeSelf, shop.playersSpecification[1].activeSelf));
        Assert.Equal("1000", shop.playerPrice.text);
        Assert.True(shop.leftBTN.activeSelf && shop.rightBTN.activeSelf && shop.buyBTN.activeSelf);
        shop.Right();
        Assert.False(shop.rightBTN.activeSelf);
        shop.Left();
        shop.Left();
        Assert.Equal("0", shop.playerPrice.text);
        Assert.True(shop.players[0].activeSelf && shop.rightBTN.activeSelf);
        Assert.False(shop.leftBTN.activeSelf);
    }

    [Fact]
    public void Buying_with_enough_cash_owns_the_vehicle_and_deducts_its_price_else_opens_the_insufficient_cash_dialog()
    {
        PlayerPrefs.SetInt("PlayerCash", 1200);
        var shop = Shop();
        shop.Right();
        // Vehicle 2 costs more than the 1200 saved, so buying it opens the insufficient cash
        // dialog and hides the shop camera.
        shop.Right();
        shop.Buy_Character();
        Assert.True(shop.insufficientCash.activeSelf);
        Assert.False(shop.playerCamera.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockPlayer2"));
        shop.Left();
        shop.Buy_Character();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockPlayer1"));
        // Vehicle 1 costs 1000, leaving 200 of the 1200.
        Assert.Equal(200, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal("200", shop.playerCash.text);
        Assert.False(shop.buyBTN.activeSelf);
    }

    [Fact]
    public void Selecting_an_owned_vehicle_opens_level_select_an_unowned_one_does_not_and_back_opens_the_menu()
    {
        PlayerPrefs.SetInt("UnlockPlayer2", 1);
        var shop = Shop();
        shop.Right();
        // Vehicle 1 is not owned, so Next_Level stays in the shop and opens the insufficient cash
        // dialog.
        shop.Next_Level();
        Wait(0.1f);
        Assert.True(shop.insufficientCash.activeSelf);
        Assert.Equal("VehicleSelection", Engine.sceneName);
        shop.Right();
        shop.Next_Level();
        Wait(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedPlayer"));
        Assert.Equal("LevelSelection", Engine.sceneName);
        // Coming from the main menu, back must return there with just one Menu-tagged object.
        Open("MainMenu");
        Shop().BackButton();
        Wait(0.1f);
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.Single(Engine.objects, o => o.tag == "Menu");
    }

    [Fact]
    public void Shop_rewards_pay_a_video_a_bundle_and_free_cash_once_and_animate_the_counter()
    {
        var shop = Shop();
        shop.Show_One_Rewarded_Video();
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal("100 Cash", shop.rewardedCash.text);
        Wait(2.8f);
        Assert.False(shop.awardedDialogue.activeSelf);
        // At 2.8 s the counter is on its way to 100, and it reaches 100 by 3.8 s.
        Assert.InRange(int.Parse(shop.playerCash.text), 5, 95);
        Wait(1);
        Assert.Equal("100", shop.playerCash.text);
        shop.Set_Rewarded_Video_Num(1);
        shop.Show_More_Rewarded_Video();
        shop.Show_More_Rewarded_Video();
        shop.FreeCash();
        shop.FreeCash();
        // The total is 100 from the video, 500 from bundle 1's two videos and 500 from the first
        // free cash; the second free cash pays nothing.
        Assert.Equal(1100, PlayerPrefs.GetInt("PlayerCash"));
        Assert.False(shop.freeCashBTN.interactable);
        shop.Open_Cash_Bundle();
        Assert.True(cashBundlesManager.instance.inApp_GameContent_Script.panelMain.activeSelf);
    }

    [Fact]
    public void Wheel_spun_by_the_arrow_keys_sets_the_motion_amount()
    {
        Shop();
        var material = Find<ExampleWheelController>().motionVectorRenderer.material;
        int id = Shader.PropertyToID("_MotionAmount");
        Input.heldKeys.Add(KeyCode.UpArrow);
        Wait(0.5f);
        // Holding UpArrow raises the motion amount to about 0.1 after 0.5 s and to its limit of
        // 0.25 by 2.5 s; DownArrow drives it to -0.25.
        Assert.Equal(0.1f, material.GetFloat(id), 2);
        Wait(2);
        Assert.Equal(0.25f, material.GetFloat(id));
        Input.heldKeys.Clear();
        Input.heldKeys.Add(KeyCode.DownArrow);
        Wait(8);
        Assert.Equal(-0.25f, material.GetFloat(id));
    }
}
