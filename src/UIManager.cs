/*
 * Drives the gameplay scene's dialogs, pause state and end-of-level flow through public methods
 * meant to be wired to UI buttons. Start registers the shared static instance and resets
 * Time.timeScale to 1, because Pause sets it to 0 and that value is global across scene loads.
 * Level_Won and Level_Fail share the once flag, so only the first end result plays a sound.
 * Level_Won also saves the reward cash and the next level's unlock through PlayerPrefs. Restart,
 * Main_Menu and Next_Level each show the loading overlay before loading a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
	#region Variables
    [Header("Button Click Sound")]
    public AudioSource buttonClick;
    [Header("Won Sound")]
    public AudioSource wonSound;
    [Header("Fail Sound")]
    public AudioSource failSound;
    public string ratUsLink;
    public RectTransform miniMapRectTransform;
    public GameObject objectiveDialogue;
    public Text objectiveText;
    public GameObject wonDialogue;
    public GameObject loseDialogue;
    public GameObject pauseDialogue;
    public GameObject playerControls;
    public GameObject rateUsDialogue;
    public GameObject header;
    public GameObject loading;
    public GameObject pauseBTN;
    public Text timeText;
    public Text cashText;
    public Text current_Level_Text;
    [HideInInspector]
    public bool hasWon;
    [HideInInspector]
    public Vector3 plusMedic_Start_Scale;
    /// <summary>
    /// Set by whichever of Level_Won or Level_Fail runs first; later calls to either skip their
    /// sound but still run the rest of their steps.
    /// </summary>
    bool once = false;
    #endregion
    #region Start Function
    void Singleton()
    {
        // Keeps the first UIManager as instance; a later duplicate destroys its own GameObject
        // instead of replacing it.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
        }
    }
    void Start()
    {
        Singleton();
        Initialization();
    }
    void Initialization()
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been saved, so a new player sees
        // Cash: 0.
        int PlayerCash = PlayerPrefs.GetInt("PlayerCash");
        if (cashText)
        {
            cashText.text = "Cash: " + PlayerCash;
        }
        Time.timeScale = 1;
    }
    #endregion
    #region Restart
    public void Restart()
    {
        buttonClick.Play();
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }
    #endregion
    #region Resume
    public void Resume()
    {
        buttonClick.Play();
        Time.timeScale = 1;
        pauseDialogue.SetActive(false);
        pauseBTN.SetActive(true);
        playerControls.SetActive(true);
    }
    #endregion
    #region Main Menu
    public void Main_Menu()
    {
        buttonClick.Play();
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    #endregion
    #region Pause
    public void Pause()
    {
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.Pause);
        buttonClick.Play();
        // A zero time scale freezes physics and scaled-time waits; Resume and the next scene's
        // Initialization set it back to 1.
        Time.timeScale = 0;
        pauseDialogue.SetActive(true);
        pauseBTN.SetActive(false);
        playerControls.SetActive(false);
    }
    #endregion
    #region Next Level
    public void Next_Level()
    {
        buttonClick.Play();
        loading.SetActive(true);
        // Advances the saved level index before GamePlay reloads, e.g. a LevelSelected of 3 is
        // saved as 4.
        PlayerPrefs.SetInt("LevelSelected", PlayerPrefs.GetInt("LevelSelected") + 1);
        SceneManager.LoadScene("GamePlay");
    }
    #endregion
    #region One_More_Chance
    public void One_More_Chance()
    {
        if (loseDialogue.activeInHierarchy)
        {
            loseDialogue.SetActive(false);
        }
        playerControls.SetActive(true);
        pauseBTN.SetActive(true);
    }
    #endregion
    #region Level Won
    public void Level_Won()
    {
        if (!once) {
            wonSound.Play();
        }
        once = true;
        hasWon = true;
        wonDialogue.SetActive(true);
        playerControls.SetActive(false);
        pauseBTN.SetActive(false);
        GVAdsManager.instance.ShowInterstitial();
        // Analytics receives levelNum plus one, so a levelNum of 0 is reported as level 1.
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.LevelComplete, GameManager.instance.levelNum + 1);
        // Adds the per-level reward from GameManager's playerCash array at index levelNum, so
        // levelNum must be within that array.
        PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + GameManager.instance.playerCash[GameManager.instance.levelNum]);
        // Unlocks the level after the selected one, e.g. a LevelSelected of 2 writes UnlockLevel3
        // = 1.
        PlayerPrefs.SetInt("UnlockLevel" + (PlayerPrefs.GetInt("LevelSelected") + 1), 1);
        int PlayerCash = PlayerPrefs.GetInt("PlayerCash");
        if (cashText)
        {
            cashText.text = "" + PlayerCash;
        }
    }
    #endregion
    #region Level Fail
    public void Level_Fail()
    {
        if (!once) {
            failSound.Play();
        }
        once = true;
        GVAdsManager.instance.ShowInterstitial();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.LevelFailed, GameManager.instance.levelNum + 1);
        loseDialogue.SetActive(true);
        playerControls.SetActive(false);
        pauseBTN.SetActive(false);
    }
    #endregion
    #region Rate Us Dialogue
    public void RateUs_Dialogue()
    {
        buttonClick.Play();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsBtn);
        rateUsDialogue.SetActive(true);
    }
    #endregion
    #region Rate Us Yes
    public void RateUs_Yes()
    {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsYes);
        buttonClick.Play();
        if (ratUsLink != string.Empty)
        {
            Application.OpenURL(ratUsLink);
        }

    }
    #endregion
    #region Rate Us No
    public void RateUs_No()
    {
        buttonClick.Play();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.RateUsNo);
        rateUsDialogue.SetActive(false);
    }
    #endregion
    #region Enable GameObject
    public void Enable_GameObject(GameObject gb)
    {
        gb.SetActive(true);
    }
    #endregion
}
