/*
 * Runs the vehicle selection screen, where one vehicle and its specification panel are visible at
 * a time. currentPlayerIndex chooses them and also indexes the price in playersPrice, so the three
 * arrays must line up. Ownership and cash live in PlayerPrefs under UnlockPlayer plus the index
 * and under PlayerCash. Check_Character_Unlock shows the buy button only for a vehicle whose key
 * is 0, and Right, Left, Buy_Character and the purchase helpers all end by refreshing it. Rewarded
 * videos and the one-time free cash add to PlayerCash, and Update_Cash passes the amount to
 * Cash_Animation, which counts the label up in steps of 5.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleManager : MonoBehaviour
{
    public static VehicleManager instance;
    public GameObject playerCamera;
    public GameObject[] players;
    public GameObject[] playersSpecification;
    public int[] playersPrice;
    public GameObject insufficientCash;
    public GameObject rightBTN;
    public GameObject leftBTN;
    public GameObject buyBTN;
    public GameObject loading;
    public GameObject awardedDialogue;
    public GameObject watch_Confirmation_Simple;
    public GameObject inSufficient_Cash_Dialogue;
    public GameObject unlock_All_Vehicles_BTN;
    public Text playerCash;
    public Text playerPrice;
    public Text rewardedCash;
    public Button freeCashBTN;
    public int currentPlayerIndex;
    public AudioSource button_Click;
    public AudioSource coin_Adding_Sound;
    /// <summary>
    /// Reward tier chosen by Set_Rewarded_Video_Num; Show_More_Rewarded_Video reads it when its ad
    /// callback runs, so it must be set first.
    /// </summary>
    private int rewarded_Video_Num;
    /// <summary>
    /// cash, added_Cash and shown_Cash are written by Update_Cash and read by the Cash_Animation
    /// coroutine it starts.
    /// </summary>
    private int cash;
    private int added_Cash;
    private int shown_Cash;

    void Singleton()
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
    void Start()
    {
        Singleton();
        Initialize_Players();
        // Greys out the free cash button once FreeCash has already paid out, as recorded by the
        // OneTime key.
        if(PlayerPrefs.GetInt("OneTime") == 1)
        {
            freeCashBTN.interactable = false;
        }
        if (PlayerPrefs.GetInt("Unlocked_My_Game") == 1) {
            unlock_All_Vehicles_BTN.SetActive(false);
        }
    }
    public void Right()
    {
        button_Click.Play();
        // Moves only while a later vehicle exists, and the right button hides at the last index;
        // e.g. with 3 vehicles, stepping from 1 to 2 hides it.
        if (currentPlayerIndex < (players.Length - 1))
        {
            playersSpecification[currentPlayerIndex].SetActive(false);
            players[currentPlayerIndex].SetActive(false);
            currentPlayerIndex++;
            playerPrice.text = "" + playersPrice[currentPlayerIndex];
            players[currentPlayerIndex].SetActive(true);
            playersSpecification[currentPlayerIndex].SetActive(true);
            leftBTN.SetActive(true);
        }
        if (currentPlayerIndex == (players.Length - 1))
        {
            rightBTN.SetActive(false);
        }
        Check_Character_Unlock();
    }
    public void Left()
    {
        button_Click.Play();
        // Moves back unless already at 0, and re-shows the right button because a later vehicle
        // now exists.
        if (currentPlayerIndex != 0)
        {
            playersSpecification[currentPlayerIndex].SetActive(false);
            players[currentPlayerIndex].SetActive(false);
            currentPlayerIndex--;
            playerPrice.text = "" + playersPrice[currentPlayerIndex];
            players[currentPlayerIndex].SetActive(true);
            playersSpecification[currentPlayerIndex].SetActive(true);
            rightBTN.SetActive(true);
        }
        if (currentPlayerIndex == 0)
        {
            leftBTN.SetActive(false);
        }
        Check_Character_Unlock();
    }
    public void Next_Level()
    {
        button_Click.Play();
        // Only an owned vehicle is saved as SelectedPlayer; a missing key reads as 0, so an
        // unowned vehicle opens the insufficient cash dialog instead.
        if (PlayerPrefs.GetInt("UnlockPlayer" + currentPlayerIndex) == 1)
        {
            PlayerPrefs.SetInt("SelectedPlayer", currentPlayerIndex);
            GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.PlayerSelect, currentPlayerIndex + 1);
            loading.SetActive(true);
            SceneManager.LoadScene("LevelSelection");
            playerCamera.SetActive(false);
            GVAdsManager.instance.ShowInterstitial();
        }
        else if (PlayerPrefs.GetInt("UnlockPlayer" + currentPlayerIndex) == 0)
        {
            insufficientCash.SetActive(true);
            playerCamera.SetActive(false);
        }
    }
    void Initialize_Players()
    {
        // Hides every vehicle and specification panel first, so that only index 0 is visible
        // afterwards.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
            playersSpecification[i].SetActive(false);
        }
        players[0].SetActive(true);
        playersSpecification[0].SetActive(true);
        // Marks the starting index as owned, so the first vehicle can always be selected without
        // buying it.
        PlayerPrefs.SetInt("UnlockPlayer" + currentPlayerIndex, 1);
        playerPrice.text = "" + playersPrice[currentPlayerIndex];
        playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
        Check_Character_Unlock();
    }
    public void Buy_Character()
    {
        button_Click.Play();
        if (PlayerPrefs.GetInt("UnlockPlayer" + currentPlayerIndex) == 0)
        {
            // Example: with 800 cash and a price of 500, the vehicle is unlocked and 300 is saved
            // and shown.
            if (PlayerPrefs.GetInt("PlayerCash") >= playersPrice[currentPlayerIndex])
            {
                PlayerPrefs.SetInt("UnlockPlayer" + currentPlayerIndex, 1);
                GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.PlayerPurchased, currentPlayerIndex + 1);
                PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") - playersPrice[currentPlayerIndex]);
                playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
                Check_Character_Unlock();
            }
            else if (PlayerPrefs.GetInt("PlayerCash") < playersPrice[currentPlayerIndex])
            {
                insufficientCash.SetActive(true);
                playerCamera.SetActive(false);
            }
        }
    }
    void Check_Character_Unlock()
    {
        if (PlayerPrefs.GetInt("UnlockPlayer" + currentPlayerIndex) == 0)
        {
            buyBTN.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("UnlockPlayer" + currentPlayerIndex) == 1)
        {
            buyBTN.SetActive(false);
        }
    }
    public void BackButton()
    {
        button_Click.Play();
        loading.SetActive(true);
        Destroy(GameObject.FindGameObjectWithTag("Menu"));
        SceneManager.LoadScene("MainMenu");
    }
    #region Disable GameObject
    /// <summary>
    /// Disable_GameObject and Enable_GameObject keep the vehicle camera opposite to the popup:
    /// hidden while the dialog is open and shown again when it closes.
    /// </summary>
    public void Disable_GameObject(GameObject gb)
    {
        gb.SetActive(false);
        playerCamera.SetActive(true);
    }
    #endregion
    #region Enable GameObject
    public void Enable_GameObject(GameObject gb)
    {
        button_Click.Play();
        gb.SetActive(true);
        playerCamera.SetActive(false);
    }
    #endregion
    #region Show_One_Rewarded_Video
    public void Show_One_Rewarded_Video()
    {
        button_Click.Play();
        GVAdsManager.instance.ShowRewardedVideo(
(network, callback) => {
            // A completed view adds 100 to the saved cash at once; Update_Cash then animates the
            // label toward that new total.
            if (network.Equals("incentivized_result_complete"))
            {
                PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 100);
                awardedDialogue.SetActive(true);
                rewardedCash.text = 100 + " Cash";
                watch_Confirmation_Simple.SetActive(false);
                Update_Cash(100);
                inSufficient_Cash_Dialogue.SetActive(false);
                // The awarded dialog hides after 2.5 seconds, just before Cash_Animation starts
                // counting at 2.7 seconds.
                Invoke("Disbale_Awarded_Dialogue", 2.5f);
            }
            else if (network.Equals("incentivized_reult_incomplete"))
            {

            }
        }
            );
    }
    #endregion
    #region Set_Rewarded_Video_Num
    public void Set_Rewarded_Video_Num(int num)
    {
        rewarded_Video_Num = num;
    }
    #endregion
    #region Show_More_Rewarded_Video
    public void Show_More_Rewarded_Video()
    {
        GVAdsManager.instance.ShowRewardedVideo(
(network, callback) => {
            if (network.Equals("incentivized_result_complete"))
            {
                // Each completed view bumps the counter for the current tier; the reward is paid
                // when the counter reaches the tier's target, and the counter then goes back to 0.
                PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) + 1);
                switch (rewarded_Video_Num)
                {
                    case 1:
                        // Tier 1 pays 500 on every second completed view: a counter of 1 pays
                        // nothing, and a counter of 2 pays and resets.
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 2)
                        {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 500);
                            rewardedCash.text = "" + 500 + " Cash";
                            awardedDialogue.SetActive(true);
                            Invoke("Disbale_Awarded_Dialogue", 3.0f);
                            playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                    case 2:
                        // Tier 2 needs 4 completed views for 1000, and tier 3 needs 6 for 5000; a
                        // tier number outside 1 to 3 only increments its counter.
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 4)
                        {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 1000);
                            rewardedCash.text = "" + 1000 + " Cash";
                            awardedDialogue.SetActive(true);
                            Invoke("Disbale_Awarded_Dialogue", 3.0f);
                            playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                    case 3:
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 6)
                        {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 5000);
                            awardedDialogue.SetActive(true);
                            Invoke("Disbale_Awarded_Dialogue", 3.0f);
                            rewardedCash.text = "" + 5000 + " Cash";
                            playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                }
            }
            else if (network.Equals("incentivized_reult_incomplete"))
            {

            }
        }
            );
    }
    #endregion
    #region Disbale_Awarded_Dialogue
    public void Disbale_Awarded_Dialogue()
    {
        awardedDialogue.SetActive(false);
        // Also re-enables the vehicle camera, which Enable_GameObject and the cash dialogs turn
        // off.
        playerCamera.SetActive(true);
    }
    #endregion
    public void FreeCash()
    {
        // The OneTime key allows a single payout per saved profile; after it, the button stays
        // non-interactive, including on later visits through Start.
        if(PlayerPrefs.GetInt("OneTime") == 0)
        {
            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 500);
            rewardedCash.text = "" + 500 + " Cash";
            playerCash.text = "" + PlayerPrefs.GetInt("PlayerCash");
            awardedDialogue.SetActive(true);
            Invoke("Disbale_Awarded_Dialogue", 3.0f);
            PlayerPrefs.SetInt("OneTime", 1);
        }
        if (PlayerPrefs.GetInt("OneTime") == 1)
        {
            freeCashBTN.interactable = false;
        }

    }
    public void Open_Cash_Bundle()
    {
        cashBundlesManager.showCashBundle();
    }
    public void Unlock_All_Games() {
        cashBundlesManager.instance.Main_Menu_Game_Purchased();
    }
    public void Buy_Vehicle_With_INAP(int v)
    {
        cashBundlesManager.instance.inApp_GameContent_Script.ButtonCashIAP(v);
        cashBundlesManager.instance.inApp_GameContent_Script.Vehicle_Level_Reward_ofIAP(v);
        // Whatever v is, the purchase calls are followed by marking every vehicle owned and hiding
        // the unlock-all button.
        UnLocked_All_Vehicles_INAP();
    }
    public void UnLocked_All_Vehicles_INAP()
    {
        for (int i = 0; i < players.Length; i++)
        {
            PlayerPrefs.SetInt("UnlockPlayer" + i, 1);
        }
        // Refreshes only the buy button of the vehicle now shown; the others are rechecked when
        // Right or Left reaches them.
        Check_Character_Unlock();
        unlock_All_Vehicles_BTN.SetActive(false);
    }
    public void On_Purchase_Fail() {
        cashBundlesManager.instance.inApp_GameContent_Script.blackOut.SetActive(false);
    }
    public void Update_Cash(int addCash) {
        // Forces normal time, because the animation's waits use scaled time and would not advance
        // at a time scale of 0.
        Time.timeScale = 1;
        cash = PlayerPrefs.GetInt("PlayerCash");
        added_Cash = addCash;
        StartCoroutine(Cash_Animation());
    }
    private IEnumerator Cash_Animation() {
        Time.timeScale = 1;
        yield return new WaitForSeconds(2.7f);
        Time.timeScale = 1;
        // cash already includes the reward, so cash - added_Cash is the old balance; e.g. a cash
        // of 350 with 100 added starts the label at 250.
        shown_Cash = Mathf.Abs(cash - added_Cash);
        Debug.Log("Add Cash: "+shown_Cash);
        // The target is the old balance plus the reward; adding 100 takes 20 steps of 5 to go from
        // 250 to 350.
        while (shown_Cash != (added_Cash + Mathf.Abs(cash - added_Cash))) {
            Time.timeScale = 1;
            // This wait is shorter than a frame, so the label rises by about 5 per frame.
            yield return new WaitForSeconds(0.00025f);
            if (coin_Adding_Sound) {
                coin_Adding_Sound.Play();
            }
            shown_Cash += 5;
            Time.timeScale = 1;
            playerCash.text = "" + shown_Cash;
        }
        if (coin_Adding_Sound) coin_Adding_Sound.Stop();
        // Clears a global audio pause if one is set, so later sounds can be heard.
        if (AudioListener.pause) {
            AudioListener.pause = false;
        }
    }
}
