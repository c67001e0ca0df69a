/*
 * Drives the main menu. It starts persistent menu music, shows the saved cash from PlayerPrefs and
 * handles button callbacks for play, training, settings, rating, audio toggles and rewards.
 * Rewards follow one path: an ad callback or the free-cash button raises PlayerCash in PlayerPrefs
 * and shows the awarded dialogue, then a timed Invoke hides it and starts Cash_Animation, which
 * counts the on-screen total up. Scene changes go through a coroutine that shows the loading
 * object and waits nextSceneTime seconds, so Start must run before any play button is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using DG.Tweening;

public class MenuManager : MonoBehaviour {
    public AudioSource coin_Adding_Sound;

    //    Button References
    public Button freeCashBTN;
    public Sprite OnBTN;
    public Sprite OffBTN;
    public Button musicBTN;
    public Button soundBTN;

    //    Link Variables For GamePanel
    public string moreAppsLink;
    public string rateUsLink;

    public GameObject loading;
    public GameObject settingDialogue;
    public GameObject rewrdedDialogue;
    public GameObject awardedDialogue;
    public GameObject rateUsDialogue;
    public GameObject watch_Video_Confirmation_Simple;
    public GameObject unlock_All_Game_BTN;

    public AudioMixer audioMixer;
    public AudioSource button_Click;
    public AudioSource menu_Music;

    public Text rewardedCashText;
    public Text playerCashText;

    public int nextSceneTime;

    private AsyncOperation aSync;
    private WaitForSeconds wfs;

    //    Singleton Patterns
    public static MenuManager instance;

    /// <summary>
    /// Keeps the first MenuManager as instance, and a later one destroys its own GameObject.
    /// Destroy is deferred to the end of the frame, so the rest of Start still runs for that copy.
    /// </summary>
    void Singleton() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
        } else {
            instance = this;
        }
    }

    /// <summary>
    /// Tier set by Set_Rewarded_Video_Num, read when the ad callback fires rather than when the
    /// video starts.
    /// </summary>
    private int rewarded_Video_Num;

    /// <summary>
    /// cash is the saved total, added_Cash the amount to animate, and shown_Cash the number on
    /// screen during Cash_Animation.
    /// </summary>
    private int cash;
    private int added_Cash;
    private int shown_Cash;

    // The music kept from an earlier visit to the menu.
    static AudioSource kept_Music;

    private void Start() {
        Singleton();
        // WaitForSeconds runs on scaled time, so a time scale left at 0 by an earlier scene would
        // stall the scene-change wait.
        Time.timeScale = 1;
        // Music still kept from an earlier visit stops, so the tracks don't stack.
        if (kept_Music) Destroy(kept_Music.gameObject);
        menu_Music.Play();
        wfs = new WaitForSeconds(nextSceneTime);
        // Keeping the music object across scene loads lets the track continue, and the static
        // reference lets the next menu visit find and remove it.
        DontDestroyOnLoad(menu_Music);
        kept_Music = menu_Music;
        playerCashText.text = PlayerPrefs.GetInt("PlayerCash").ToString();
        // OneTime set to 1 means the free cash was already claimed, so the button stays disabled
        // across sessions.
        if (PlayerPrefs.GetInt("OneTime") == 1)
        {
            freeCashBTN.interactable = false;
        }
        // Ads are requested up front, so they can already be loaded when Settings, the exit
        // dialogue or a reward button shows them.
        GVAdsManager.instance.RequestInterstitial();
        GVAdsManager.instance.RequestRewardedVideo();
    }

    #region GamePlay

    public void Next_Scene() {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.PlayBtn);
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.PlayBtn);
        button_Click.Play();
        // The Level key records the chosen mode. Training_Scene writes the other value and goes
        // straight to GamePlay, skipping vehicle selection.
        PlayerPrefs.SetString("Level", "No Training");
        StartCoroutine(Wait_For_Next_Scene("VehicleSelection"));
    }

    public void Training_Scene()
    {
        button_Click.Play();
        PlayerPrefs.SetString("Level", "Training");
        StartCoroutine(Wait_For_Next_Scene("GamePlay"));
    }

    public void More_Apps() {
        button_Click.Play();
        Application.OpenURL(moreAppsLink);
    }

    public void RateUsDialogue() {
        button_Click.Play();
        rateUsDialogue.SetActive(true);
    }

    public void RateUs_Yes() {
        button_Click.Play();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsYes);
        // An empty link skips opening anything. The dialogue stays open either way, unlike with
        // RateUs_No.
        if (rateUsLink != string.Empty)
        {
            Application.OpenURL(rateUsLink);
        }
    }

    public void RateUs_No() {
        button_Click.Play();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsNo);
        rateUsDialogue.SetActive(false);
    }

    public void Quit() {

        Application.Quit();
    }

    public void Settings() {
        button_Click.Play();
        GVAdsManager.instance.ShowInterstitial();
        settingDialogue.SetActive(true);
    }

    public void Disable_GameObject(GameObject gb) {
        gb.SetActive(false);
    }

    public void Enable_GameObject(GameObject gb) {
        button_Click.Play();
        gb.SetActive(true);
        // Only objects tagged ExitDialogue trigger an interstitial.
        if (gb.tag == "ExitDialogue")
            GVAdsManager.instance.ShowInterstitial();
    }

    public void OpenRewared_Dialogue() {
        rewrdedDialogue.SetActive(true);
    }

    #endregion
    #region Coroutins

    /// <summary>
    /// Uses the wfs built in Start, so the wait length is fixed at that point and later changes to
    /// nextSceneTime have no effect.
    /// </summary>
    IEnumerator Wait_For_Next_Scene(string sceneName) {
        loading.SetActive(true);
        yield return wfs;
        SceneManager.LoadScene(sceneName);
    }

    #endregion
    #region Audio Mixer Things

    /// <summary>
    /// Toggles the exposed vFX mixer parameter between 2 (on) and -88 (off) and swaps the button
    /// sprite. The value is truncated to int before comparing. Any value other than those two is
    /// left unchanged, so the mixer must start at one of them.
    /// </summary>
    public void Sound_Fx_On_Off() {
        float vFX = 0;
        audioMixer.GetFloat("vFX", out vFX);
        if ((int)vFX == 2) {
            audioMixer.SetFloat("vFX", -88);
            soundBTN.GetComponent<Image>().sprite = OffBTN;
        } else if ((int)vFX == -88) {
            audioMixer.SetFloat("vFX", 2);
            soundBTN.GetComponent<Image>().sprite = OnBTN;
        }
    }

    /// <summary>
    /// Same toggle for vM with -8 as the on level: for example, -8 becomes -88 and the button shows
    /// OffBTN.
    /// </summary>
    public void Music_Fx_Off() {
        float vM = 0;
        audioMixer.GetFloat("vM", out vM);
        if ((int)vM == -8) {
            audioMixer.SetFloat("vM", -88);
            musicBTN.GetComponent<Image>().sprite = OffBTN;
        } else if ((int)vM == -88) {
            audioMixer.SetFloat("vM", -8);
            musicBTN.GetComponent<Image>().sprite = OnBTN;
        }
    }
    #endregion

    public void Open_More_Rewarded_Dialogue() {
        cashBundlesManager.showCashBundle();
        button_Click.Play();
    }

    /// <summary>
    /// Grants 500 once. The second check disables the button both right after the grant and on any
    /// later press.
    /// </summary>
    public void FreeCash() {
        if (PlayerPrefs.GetInt("OneTime") == 0)
        {
            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 500);
            rewardedCashText.text = 500.ToString() + " Cash";
            playerCashText.text = PlayerPrefs.GetInt("PlayerCash").ToString();
            rewrdedDialogue.SetActive(false);
            awardedDialogue.SetActive(true);
            // Invoke finds the method by its string name, so renaming Disbale_Awarded_Dialogue
            // stops the dialogue from closing without any error.
            Invoke("Disbale_Awarded_Dialogue", 3f);
            PlayerPrefs.SetInt("OneTime", 1);
        }
        if (PlayerPrefs.GetInt("OneTime") == 1)
        {
            freeCashBTN.interactable = false;
        }
    }

    public void Show_One_Rewarded_Video() {

        button_Click.Play();
        // The callback's first argument carries the result string, and only the complete result
        // pays 100 cash.
        GVAdsManager.OnRewardedComplete _onReawardedComplete = (network, callback) => {

            if (network.Equals("incentivized_result_complete")) {
                PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 100);
                awardedDialogue.SetActive(true);
                rewardedCashText.text = "100 Cash";
                Invoke("Disbale_Awarded_Dialogue", 2.5f);
            } else if (network.Equals("incentivized_reult_incomplete")) {
            }
        };
        GVAdsManager.instance.ShowRewardedVideo(_onReawardedComplete);
    }

    public void Set_Rewarded_Video_Num(int num) {
        rewarded_Video_Num = num;
    }

    /// <summary>
    /// Each completed video adds 1 to the counter stored under AniVideo plus the tier number. Tier
    /// 1 pays 500 at 2 videos, tier 2 pays 1000 at 4 and tier 3 pays 5000 at 6, and the counter
    /// then resets to 0. Any other tier number only increments its counter.
    /// </summary>
    public void Show_More_Rewarded_Video() {
        GVAdsManager.OnRewardedComplete _onReawardedComplete = (network, callback) =>
        {
            if (network.Equals("incentivized_result_complete"))
            {
                PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) + 1);
                switch (rewarded_Video_Num) {
                    case 1:
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 2) {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 500);
                            rewardedCashText.text = 500.ToString() + " Cash";
                            awardedDialogue.SetActive(true);
                            rewrdedDialogue.SetActive(false);
                            Invoke("Disbale_Awarded_Dialogue", 3f);
                            playerCashText.text = PlayerPrefs.GetInt("PlayerCash").ToString();
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                    case 2:
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 4) {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 1000);
                            rewardedCashText.text = 1000.ToString() + " Cash";
                            awardedDialogue.SetActive(true);
                            rewrdedDialogue.SetActive(false);
                            Invoke("Disbale_Awarded_Dialogue", 3f);
                            playerCashText.text = PlayerPrefs.GetInt("PlayerCash").ToString();
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                    case 3:
                        if (PlayerPrefs.GetInt("AniVideo" + rewarded_Video_Num) == 6) {
                            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 5000);
                            awardedDialogue.SetActive(true);
                            Invoke("Disbale_Awarded_Dialogue", 3f);
                            rewrdedDialogue.SetActive(false);
                            rewardedCashText.text = 5000.ToString() + " Cash";
                            playerCashText.text = PlayerPrefs.GetInt("PlayerCash").ToString();
                            PlayerPrefs.SetInt("AniVideo" + rewarded_Video_Num, 0);
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (network.Equals("incentivized_reult_incomplete"))
            {
            }
        };
        GVAdsManager.instance.ShowRewardedVideo(_onReawardedComplete);
    }

    /// <summary>
    /// Always animates the last 100, whatever was awarded. For example, with a saved total of 1500
    /// the display restarts at 1400 and counts back up to 1500.
    /// </summary>
    void Disbale_Awarded_Dialogue() {
        awardedDialogue.SetActive(false);
        Update_Cash(100);
    }

    public void Unlock_All_Games() {
        cashBundlesManager.instance.Main_Menu_Game_Purchased();
    }

    /// <summary>
    /// Call only after PlayerCash is saved, because the animation's start and end values come from
    /// the saved total.
    /// </summary>
    public void Update_Cash(int addCash) {
        Time.timeScale = 1;
        cash = PlayerPrefs.GetInt("PlayerCash");
        added_Cash = addCash;
        StartCoroutine(Cash_Animation());
    }

    IEnumerator Cash_Animation() {
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.12f);
        Time.timeScale = 1;
        // The end value is added_Cash plus this same offset, so the counter always climbs by
        // exactly added_Cash: 100 takes 20 steps of 5.
        shown_Cash = Mathf.Abs(cash - added_Cash);
        Debug.Log("Add Cash: " + shown_Cash);
        // The end value equals the saved cash whenever the saved cash is at least added_Cash. The
        // loop stops only on an exact match, so the start and end values must differ by a multiple
        // of 5.
        while (shown_Cash != added_Cash + Mathf.Abs(cash - added_Cash)) {
            Time.timeScale = 1;
            // A wait shorter than a frame still yields at least one frame, so each step of 5 takes
            // about one frame.
            yield return new WaitForSeconds(0.00025f);
            if (coin_Adding_Sound)
            {
                coin_Adding_Sound.Play();
            }
            shown_Cash += 5;
            Time.timeScale = 1;
            playerCashText.text = shown_Cash.ToString();
        }
        if (coin_Adding_Sound) coin_Adding_Sound.Stop();
        // Clears any global audio pause once counting ends.
        if (AudioListener.pause == true) AudioListener.pause = false;
    }

    public void Watch_One_Video() {
    }
}
