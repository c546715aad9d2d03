/*
 * Holds a static count of killed enemies, reset to zero whenever an instance wakes, such as on
 * scene load.
 */
using UnityEngine;

public class EnemyCounter : MonoBehaviour
{
    public static int deadEnemies;
    void Awake()
    {
        deadEnemies = 0;
    }

    
}
