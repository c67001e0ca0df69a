/*
 * Per-level settings that GameManager reads from the spawned level prefab: objective text, cut
 * scene and its duration, enemy parent and spawn points.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour
{
    public string objectiveText;
    public int levelNum;

    public GameObject cutScene;
    public float cutSceneTime;

    public bool isPatrollingLevel;
    public GameObject enemyParent;
    public Transform enemySpawnPoint;
    public int totalEnemies;
    public bool levelWon;
}
