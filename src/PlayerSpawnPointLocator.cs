/*
 * Works as a checkpoint: when the Player enters this trigger, the scene object tagged SpawnPoint
 * moves to selfSpawnPoint and the particle effect plays. The position check makes re-entering the
 * current checkpoint do nothing.
 */
using UnityEngine;

public class PlayerSpawnPointLocator : MonoBehaviour
{
    public Transform selfSpawnPoint;
    public ParticleSystem pSelf;

    private GameObject playerSpawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        playerSpawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && playerSpawnPoint.transform.position != selfSpawnPoint.position)
        {
            pSelf.Play();
            playerSpawnPoint.transform.position = selfSpawnPoint.position;
        }
    }
}
