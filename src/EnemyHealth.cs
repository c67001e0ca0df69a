/*
 * Polls this enemy's health after a start delay. When it dies, it subtracts one from GameManager's
 * enemyNumbers and hides its minimap icon. Once that count reaches zero, it waits four seconds and
 * reports the win to UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public CoverShooter.CharacterHealth characterHealth;
    public bl_MiniMapItem itemIcon;

    bool once;

    private void Start()
    {
        characterHealth = GetComponent<CoverShooter.CharacterHealth>();
        itemIcon = GetComponent<bl_MiniMapItem>();

        // The first check runs 10 seconds after start, then four times a second.
        InvokeRepeating("MinusEnemy", 10f, 0.25f);
    }

    void MinusEnemy()
    {
        if (!once)
        {
            if (characterHealth.Health <= 0)
            {
                GameManager.instance.enemyNumbers -= 1;
                itemIcon.HideItem();

                once = true;
            }

            if (GameManager.instance.enemyNumbers <= 0)
            {
                StartCoroutine(GameOver());
            }
        }
    }

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(4f);
        UIManager.instance.Level_Won();
    }

}
