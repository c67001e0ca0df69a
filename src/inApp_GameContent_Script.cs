using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-app offers: asks the store for a product behind a blackout, and grants a product's unlock on
/// the open screen once the store has sold it.
/// </summary>
public class inApp_GameContent_Script : MonoBehaviour
{
    public GameObject panelMain;
    public GameObject panelConfirmation;
    public GameObject blackOut;
    public Text confirmCash;

    int soldProduct = -1;

    public void ButtonCashIAP(int product)
    {
        blackOut.SetActive(true);
        if (Store.Purchase("product_" + product))
        {
            soldProduct = product;
            blackOut.SetActive(false);
        }
        else if (LevelManager.instance)
        {
            LevelManager.instance.On_Purchase_Fail();
        }
        else if (VehicleManager.instance)
        {
            VehicleManager.instance.On_Purchase_Fail();
        }
        else
        {
            blackOut.SetActive(false);
        }
    }

    public void Vehicle_Level_Reward_ofIAP(int product)
    {
        if (product != soldProduct)
        {
            return;
        }
        soldProduct = -1;
        if (LevelManager.instance)
        {
            LevelManager.instance.UnLocked_All_Level_INAP();
        }
        else if (VehicleManager.instance)
        {
            VehicleManager.instance.UnLocked_All_Vehicles_INAP();
        }
    }
}
