/*
 * Drives the level select menu. Each level's unlocked state lives in PlayerPrefs under UnlockLevel
 * plus its index, and the buttons, lock badges and selection outlines are set from those keys.
 * Picking an unlocked level stores it as LevelSelected and shows the next button, which loads
 * GamePlay. Picking a locked level asks the ad manager for a rewarded video and unlocks the level
 * on completion. Purchases go through cashBundlesManager, and the Unlocked_My_Game key hides both
 * unlock buttons.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    /// <summary>
    /// Indexed by level number. On each button, child 0 is shown while the level is locked, and
    /// both child 0 and child 2 are hidden once it unlocks.
    /// </summary>
    public GameObject[] levelBTN;
    /// <summary>
    /// One outline per level, with the same indexing as levelBTN.
    /// </summary>
    public GameObject[] selectionOutLine;

    public GameObject loading;
    public GameObject confirmation_Watch_Video_Dialogue;
    public GameObject awarded_Dialogue;

    public GameObject unlock_One_Level_BTN;
    public GameObject unlock_All_Level_BTN;

    public GameObject next_Button;

    public AudioSource button_Click;

    /// <summary>
    /// The menu music object, found by its Menu tag and cached here.
    /// </summary>
    GameObject menuMusic;

    private void Singleton()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    private void Start()
    {
        Singleton();

        Initialize_Levels();

        if (PlayerPrefs.GetInt("Unlocked_My_Game") == 1)
        {
            unlock_One_Level_BTN.SetActive(false);
            unlock_All_Level_BTN.SetActive(false);
        }

        next_Button.SetActive(false);
    }

    void Initialize_Levels()
    {
        // Level 0 is unlocked on every run, so a fresh install always has one playable level.
        PlayerPrefs.SetInt("UnlockLevel0" , 1);
        for (int i = 0; i < levelBTN.Length; i++)
        {
            // Keys missing from PlayerPrefs read as 0, so any level not saved as 1 is shown locked
            // with its button disabled.
            if (PlayerPrefs.GetInt("UnlockLevel" + i) == 1)
            {
                levelBTN[i].transform.GetChild(2).gameObject.SetActive(false);
                selectionOutLine[0].SetActive(true);
            }
            else
            {
                levelBTN[i].GetComponent<Button>().interactable = false;
                levelBTN[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if (!menuMusic)
        {
            menuMusic = GameObject.FindGameObjectWithTag("Menu");
        }

        // Clears every outline, so no level is highlighted until one is picked.
        Selection_Outline_Disable();
    }

    void Unlock_Level(int levelNum)
    {
        // Only levels 0 to 14 are unlocked. An unlocked level also becomes the current selection.
        if (levelNum < 15)
        {
            PlayerPrefs.SetInt("UnlockLevel" + levelNum, 1);
            PlayerPrefs.SetInt("LevelSelected", levelNum);
            Debug.Log("Unlocking Level: " + levelNum);
            levelBTN[levelNum].GetComponent<Button>().interactable = true;
            levelBTN[levelNum].transform.GetChild(2).gameObject.SetActive(false);
            levelBTN[levelNum].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void Level_Selected(int levelNum)
    {
        button_Click.Play();
        // A level with no stored key reads 0 and takes the rewarded-video path.
        if (PlayerPrefs.GetInt("UnlockLevel" + levelNum) == 1)
        {
            PlayerPrefs.SetInt("LevelSelected", levelNum);
            Selection_Outline_Disable();
            selectionOutLine[levelNum].SetActive(true);
            next_Button.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("UnlockLevel" + levelNum) == 0)
        {
            Unlock_Level_Rewarded_Video(levelNum);
        }
    }

    public void Next_Scene()
    {
        loading.SetActive(true);
        // The interstitial is requested before the scene switch. GameManager in GamePlay then
        // reads LevelSelected to pick the level.
        GVAdsManager.instance.ShowInterstitial();
        button_Click.Play();
        // Looks up the menu music by tag if it is not cached yet, then removes it before GamePlay
        // loads.
        if (!menuMusic)
        {
            menuMusic = GameObject.FindGameObjectWithTag("Menu");
        }
        Destroy(menuMusic);
        SceneManager.LoadScene("GamePlay");
    }

    void Selection_Outline_Disable()
    {
        for (int i = 0; i < selectionOutLine.Length; i++)
        {
            selectionOutLine[i].SetActive(false);
        }
    }

    public void BackButton()
    {
        button_Click.Play();
        loading.SetActive(true);
        SceneManager.LoadScene("VehicleSelection");
    }

    public void Disable_GameObject(GameObject gb)
    {
        gb.SetActive(false);
    }

    public void Enable_GameObject(GameObject gb)
    {
        button_Click.Play();
        gb.SetActive(true);
    }

    //----------------Rewarded Video ------------------//

    public void Unlock_Level_Rewarded_Video(int levelNum)
    {
        button_Click.Play();

        // The callback receives a result string. Only the exact string
        // incentivized_result_complete unlocks the level, swaps the confirmation dialogue for the
        // award dialogue and hides the award dialogue after 2.5 seconds; any other result changes
        // nothing.
        GVAdsManager.instance.ShowRewardedVideo(new GVAdsManager.OnRewardedComplete((network, callback) =>
        {
            if (network.Equals("incentivized_result_complete"))
            {
                Unlock_Level(levelNum);
                confirmation_Watch_Video_Dialogue.SetActive(false);
                awarded_Dialogue.SetActive(true);
                Invoke("Disable_Rewarded_Dialogue", 2.5f);
            }   
            else if (network.Equals("incentivized_reult_incomplete"))
            {

            }
        }));
    }

    //----------------IAP Purchases ------------------//

    public void Unlock_All_Games()
    {
        // Hands the full-game purchase to cashBundlesManager; no level is unlocked here.
        cashBundlesManager.instance.Main_Menu_Game_Purchased();
    }

    void Disable_Rewarded_Dialogue()
    {
        awarded_Dialogue.SetActive(false);
    }

    public void Buy_Level_With_INAP(int v)
    {
        // Passes the same value v to both the cash purchase call and the level reward call.
        cashBundlesManager.instance.inApp_GameContent_Script.ButtonCashIAP(v);
        cashBundlesManager.instance.inApp_GameContent_Script.Vehicle_Level_Reward_ofIAP(v);
    }

    public void UnLocked_All_Level_INAP()
    {
        // Saves every level as unlocked, enables its button and hides both lock children.
        for (int i = 0; i < levelBTN.Length; i++)
        {
            PlayerPrefs.SetInt("UnlockLevel" + i, 1);
            levelBTN[i].GetComponent<Button>().interactable = true;
            levelBTN[i].transform.GetChild(0).gameObject.SetActive(false);
            levelBTN[i].transform.GetChild(2).gameObject.SetActive(false);
        }
        unlock_One_Level_BTN.SetActive(false);
        unlock_All_Level_BTN.SetActive(false);
    }

    public void On_Purchase_Fail()
    {
        // Hides cashBundlesManager's blackout overlay after a failed purchase.
        cashBundlesManager.instance.inApp_GameContent_Script.blackOut.SetActive(false);
    }

    //--------------- Locked Level Unlock Via Rewarded Video --------------//

    public void UnlockLevel_By_Rewarded_Video(int levelNum)
    {
        confirmation_Watch_Video_Dialogue.SetActive(true);
    }
}
