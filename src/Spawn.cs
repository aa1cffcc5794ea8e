/*
 * Creates and scales enemy waves. It starts with 6 enemies and adds one more each time level/10
 * rises above the current count. When the count is exactly 10 and no bonus is present, it creates
 * a bonus. Clearing all enemies raises the base count by 2, resets level and refills the wave
 * after 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawn : MonoBehaviour 
{
    public GameObject enemyPrefab;
    public GameObject bonusPrefab;
    private GameObject player;
    private int enemiesInGame;
    private int initialEnemiesInGame = 6;
    public bool bonusInGame = false;

    void Start () 
    {
        player = GameObject.FindGameObjectWithTag (Constants.PlayerTag);
        enemiesInGame = initialEnemiesInGame;
        SpawnEnimes (enemiesInGame);
    }

    void FixedUpdate ()
    {
        // Integer division: at level 70, 7 > 6 adds the seventh enemy, and the next one comes at
        // level 80.
        if (ScoreManager.instance.level / 10 > enemiesInGame) 
        {
            enemiesInGame++;
            SpawnEnemy ();
        }
        if (!bonusInGame && enemiesInGame == 10) 
        {
            SpawnBonus ();
        }
    }

    public void SpawnEnimes (int qtd)
    {
        for (int i = 0; i < qtd; i++) 
        {
            SpawnEnemy ();
        }
    }

    public void SpawnEnemy ()
    {   
        Instantiate (enemyPrefab);
    }

    public void SpawnBonus ()
    {
        Instantiate (bonusPrefab);
    }

    public void DestroyAllEnemies ()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag (Constants.EnemyTag)) 
        {
            // Falling enemies pass through the player, so they cannot kill it.
            Physics2D.IgnoreCollision (enemy.GetComponent<Collider2D> (), player.GetComponent<Collider2D> ());
            enemy.GetComponent<EnemyMovement> ().DestroyEnemy ();
            ScoreManager.instance.AddPoint ();
        }
        // After the first clear the base is 8, so growth resumes only at level 90.
        initialEnemiesInGame += 2;
        enemiesInGame = initialEnemiesInGame;
        // Level is reset so that wave growth is measured from the new base.
        ScoreManager.instance.level = 0;
        StartCoroutine (RestartEnemySpawn ());
    }

    IEnumerator RestartEnemySpawn ()
    {
        yield return new WaitForSeconds (2);
        SpawnEnimes (enemiesInGame);
    }
}
