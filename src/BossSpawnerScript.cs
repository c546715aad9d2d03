/*
 * Activates the boss once EnemyCounter records at least one dead enemy, and stops doing so after
 * the boss is active.
 */
using UnityEngine;


public class BossSpawnerScript : MonoBehaviour
{
    public GameObject boss;
    public Transform bossSpawn;
    private bool canSpawn;
    
    

    void Awake()
    {
        canSpawn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (EnemyCounter.deadEnemies >= 1 && canSpawn)
        {
            boss.SetActive(true);
        }

        // Latching canSpawn off means a boss that is later deactivated is not reactivated here.
        if (boss.activeInHierarchy)
        {
            canSpawn = false;
        }
    }
}
