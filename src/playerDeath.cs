/*
 * Keeps a fixed pool of debris objects and shows one at the player's position and rotation
 * whenever this component is disabled.
 */
using UnityEngine;

public class playerDeath : MonoBehaviour
{
    public GameObject dedSelf;

    private GameObject [] playerDebris;  
    public int amountOfPlayerDebris = 2;
    private int recyclePool = 0;

    void Start()
    {
        playerDebris = new GameObject[amountOfPlayerDebris];
        poolDeadPlayers();
    }

    private void OnDisable()
    {
        findInactiveDed();
    }

    private void poolDeadPlayers()
    {
        for(int i = 0; i < amountOfPlayerDebris; ++i)
        {
            playerDebris[i] = Instantiate(dedSelf);  
        }
    }

    /// <summary>
    /// Reuses the first inactive debris object. When all of them are active, it takes the one at
    /// recyclePool in turn. For example, with 2 objects it uses index 0, then 1, then 0 again.
    /// </summary>
    private void findInactiveDed() {
        for(int i = 0; i < amountOfPlayerDebris; ++i)
        {
            if(playerDebris[i] != null && !playerDebris[i].activeInHierarchy) {
                playerDebris[i].transform.position = transform.position;
                playerDebris[i].transform.rotation = transform.rotation;
                playerDebris[i].SetActive(true);
                return;
            }
        }

        if(playerDebris[recyclePool] != null) {
            // Deactivating and then reactivating restarts a debris object that is already showing.
            playerDebris[recyclePool].SetActive(false);
            playerDebris[recyclePool].transform.position = transform.position;
            playerDebris[recyclePool].transform.rotation = transform.rotation;
            playerDebris[recyclePool].SetActive(true);
            recyclePool++;
        }

        if(recyclePool >= amountOfPlayerDebris)
            recyclePool = 0;
    }
}
