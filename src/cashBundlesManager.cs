/*
 * Keeps the first live copy in a static field, set on Start, so that static calls can open the
 * shared cash panel. It adds cash to the saved "PlayerCash" total and hands a cash amount to
 * whichever of the menu or vehicle managers exists, preferring the menu. When the store sells the
 * whole game, it records the unlock in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Cash bundle panel: pays cash into "PlayerCash", animates the open screen's counter and sells the
/// whole game through the store.
/// </summary>
public class cashBundlesManager : MonoBehaviour
{
    public static cashBundlesManager instance;

    public int[] cashRewards_Videos;
    public inApp_GameContent_Script inApp_GameContent_Script;

    void Singleton()
    {
        // A later copy destroys its own object, leaving the earlier instance in place.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        Singleton();
    }

    public static void showCashBundle()
    {
        instance.inApp_GameContent_Script.panelMain.SetActive(true);
    }

    public static void addCash(int cash)
    {
        PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + cash);
    }

    public void Cash_Animation(int cash)
    {
        if (MenuManager.instance)
        {
            MenuManager.instance.Update_Cash(cash);
        }
        else if (VehicleManager.instance)
        {
            VehicleManager.instance.Update_Cash(cash);
        }
    }

    public void Main_Menu_Game_Purchased()
    {
        if (Store.Purchase("whole_game"))
        {
            PlayerPrefs.SetInt("Unlocked_My_Game", 1);
        }
    }
}
