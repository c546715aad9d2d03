/*
 * Builds a pool of enemies chosen at random from enemyPrefabs and, while the Player is inside this
 * object's trigger, activates one idle pool member every spawninterval seconds. Update starts
 * Spawn only when no spawn is pending, and Spawn clears spawningEnemies after its wait, which
 * spaces spawns by the interval. Each enemy appears at this spawner's x, height 1, and a random z
 * behind it. When every pool member is active, a spawn does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] enemyPrefabs;

    private GameObject[] enemyPool;

    public int enemiesFromThisSpawner = 5;

    public bool spawningEnemies;

    private bool inRangeToSpawn;



    [SerializeField] //Makes private varriable visible in the editor
    private float spawnMinZ;
    [SerializeField]
    private float spawnMaxZ;

    [SerializeField]
    private float spawninterval;
    /// <summary>
    /// In this code it only sizes the gizmo sphere; the real trigger area comes from the collider.
    /// </summary>
    public float sizeOfTriggerCollider = 50f;





    // Start is called before the first frame update
    void Start()
    {
        spawningEnemies = false;
        //initializing arrays
        enemyPool = new GameObject[enemiesFromThisSpawner];

        randomlyFillPool(enemyPool);

    }

    // Update is called once per frame
    void Update()
    {
        if (inRangeToSpawn && !spawningEnemies)
        {

            spawningEnemies = true;
            StartCoroutine("Spawn");
        }

    }
    /// <summary>
    /// Example: with the spawner at z 100, spawnMinZ 5 and spawnMaxZ 15, the enemy appears
    /// somewhere between z 85 and z 95.
    /// </summary>
    void SpawnRandomEnemy()
    {
        //random spawning defined boundary of enemies
        Vector3 pos = new Vector3(transform.position.x, 1, transform.position.z - Random.Range(spawnMinZ, spawnMaxZ));


        for (int i = 0; i < enemyPool.Length; i++)
        {
            if ((!enemyPool[i].activeInHierarchy))
            {
                enemyPool[i].transform.position = pos;

                enemyPool[i].SetActive(true);

                break;
            }
        }
    }

    IEnumerator Spawn()
    {
        SpawnRandomEnemy();
        yield return new WaitForSeconds(spawninterval);

        // Cleared only after the wait, so leaving and re-entering the trigger cannot start a
        // second spawn early.
        spawningEnemies = false;


    }

    void randomlyFillPool(GameObject[] fillPool)
    {
        for (int i = 0; i < fillPool.Length; i++)
        {
            // The integer Range excludes its maximum, so any prefab index from 0 to Length minus 1
            // can be picked; an empty prefab array makes the indexing throw.
            int randomenemy = Random.Range(0, enemyPrefabs.Length);

            fillPool[i] = Instantiate(enemyPrefabs[randomenemy]);

            fillPool[i].transform.position = new Vector3(transform.position.x, 1, transform.position.z);

            fillPool[i].SetActive(false);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inRangeToSpawn = true;
        }
    }

    /// <summary>
    /// Leaving stops new spawns, but a Spawn coroutine already running still finishes its wait.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inRangeToSpawn = false;
        }
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        Gizmos.DrawWireSphere(transform.position, sizeOfTriggerCollider);
    }
}
