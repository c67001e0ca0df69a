/*
 * Sets up one gameplay level at scene start, then runs its countdown and its fail checks each
 * frame. Start registers the shared instance, reads the level index, places and skins the player,
 * and spawns the level prefab, in that order, since the later steps index arrays by levelNum. Play
 * is held back until an optional cut scene ends; then the enemies, player, camera and controls
 * come on together, and gameStarted lets Update tick the timer. EnemyHealth decrements
 * enemyNumbers, and UIManager receives the win or the fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("Player Camera")]
    public Camera playerCamera;
    [Header("Levels Array")]
    public GameObject[] levels;
    [Header("Players Array")]
    public GameObject player;
    [Header("Player Material")]
    public Material playerMaterial;
    [Header("Player Textures")]
    public Texture[] playerTextures;
    [Header("Player SpawnPoint")]
    public Transform[] playerSpawnPoint;
    [Header("Levels Time")]
    public int[] levels_Time;
    [Header("Current Time")]
    public float currentTime;
    [Header("Player Cash")]
    public int[] playerCash;

    [Range(0, 14)]
    public int tempLevelPlay;
    public bool testPlay;
    [HideInInspector]
    public GameObject activePlayer;
    [HideInInspector]
    public LevelStats activeLevelStat;
    [HideInInspector]
    public CoverShooter.CharacterHealth characterHealth;
    public int enemyNumbers;
    [HideInInspector]
    public int levelNum;

    bool gameStarted;
    bool levelFailStarted;

    /// <summary>
    /// Keeps the first GameManager as instance; any later one destroys its own GameObject.
    /// </summary>
    private void Singleton()
    {
        if (instance != this && instance != null)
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
        Cursor.lockState = CursorLockMode.Locked;

        Initialization();
        PlayerInitialization();
        LevelInitialization();
    }

    void Initialization()
    {
        if (!testPlay)
        {
            // Uses the index saved by the level menu, which reads 0 when no key is stored.
            // testPlay takes the Inspector value instead, limited to 0–14.
            levelNum = PlayerPrefs.GetInt("LevelSelected");
        }
        else if (testPlay)
        {
            levelNum = tempLevelPlay;
        }
        // The time limit in seconds for the level, so levels_Time needs an entry for each level
        // index.
        currentTime = levels_Time[levelNum];
    }

    void PlayerInitialization()
    {
        // The camera stays off until play begins, either at the end of LevelInitialization or
        // after the cut scene.
        playerCamera.enabled = false;

        activePlayer = player;
        activePlayer.transform.position = playerSpawnPoint[levelNum].position;
        activePlayer.transform.rotation = playerSpawnPoint[levelNum].rotation;

        // The texture changes on the shared material asset, so every renderer using it shows the
        // chosen skin. The index comes from the SelectedPlayer key, 0 if it is unset.
        playerMaterial.mainTexture = playerTextures[PlayerPrefs.GetInt("SelectedPlayer")];

        characterHealth = activePlayer.GetComponent<CoverShooter.CharacterHealth>();
    }

    void LevelInitialization()
    {
        GameObject obj = Instantiate(levels[levelNum]);

        activeLevelStat = obj.GetComponent<LevelStats>();

        UIManager.instance.objectiveText.text = activeLevelStat.objectiveText;

        // Each child under enemyParent counts as one enemy to defeat.
        enemyNumbers = activeLevelStat.enemyParent.transform.childCount;

        activeLevelStat.gameObject.SetActive(true);

        // A level whose cut scene object is set delays the start by cutSceneTime; otherwise play
        // starts at once.
        if (activeLevelStat.cutScene)
        {
            StartCoroutine(DisableCutScene());
        }
        else
        {
            activeLevelStat.enemyParent.SetActive(true);
            activePlayer.SetActive(true);
            playerCamera.enabled = true;
            gameStarted = true;

            UIManager.instance.playerControls.SetActive(true);
            UIManager.instance.objectiveDialogue.SetActive(true);
        }

        // Moves enemy i to the i-th child of enemySpawnPoint, so the spawn parent needs at least
        // as many children as enemyParent has.
        for (int i = 0; i < activeLevelStat.enemyParent.transform.childCount; i++)
        {
            activeLevelStat.enemyParent.transform.GetChild(i).position = activeLevelStat.enemySpawnPoint.transform.GetChild(i).position;
            activeLevelStat.enemyParent.transform.GetChild(i).rotation = activeLevelStat.enemySpawnPoint.transform.GetChild(i).rotation;
        }
    }

    /// <summary>
    /// After cutSceneTime seconds, hides the cut scene and runs the same start steps as the branch
    /// without a cut scene in LevelInitialization.
    /// </summary>
    IEnumerator DisableCutScene()
    {
        yield return new WaitForSeconds(activeLevelStat.cutSceneTime);

        activeLevelStat.cutScene.SetActive(false);

        activeLevelStat.enemyParent.SetActive(true);
        activePlayer.SetActive(true);
        playerCamera.enabled = true;
        gameStarted = true;

        UIManager.instance.playerControls.SetActive(true);
        UIManager.instance.objectiveDialogue.SetActive(true);
    }

    /// <summary>
    /// The timer only runs after the start and until the level is won; a dead player stops the
    /// countdown.
    /// </summary>
    void Update()
    {
        if (gameStarted)
        {
            if (!UIManager.instance.hasWon)
            {
                if (characterHealth.Health > 0)
                {
                    levelFailStarted = false;
                    // The cast truncates, so with 0.7 seconds left it gives 0 and Level_Fail is
                    // called instead of counting down.
                    if ((int)currentTime != 0)
                    {
                        currentTime -= Time.deltaTime;
                        // Shown as minutes and two-digit seconds, so 125 shows as 2:05.
                        string time = System.TimeSpan.FromSeconds(currentTime).ToString(@"m\:ss");
                        UIManager.instance.timeText.text = time;
                    }
                    else if ((int)currentTime == 0)
                    {
                        UIManager.instance.Level_Fail();
                    }
                }
                else if (characterHealth.Health <= 0 && !levelFailStarted)
                {
                    // One delayed fail coroutine for each death.
                    levelFailStarted = true;
                    StartCoroutine(LevelFail());
                }
            }
        }
    }

    /// <summary>
    /// Gives a four-second pause after death before the fail screen.
    /// </summary>
    IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(4f);
        UIManager.instance.Level_Fail();
    }

    public void OkButton()
    {
        UIManager.instance.miniMapRectTransform.anchoredPosition = new Vector2(1, 112);
    }
}
