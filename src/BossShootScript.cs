using UnityEngine;

/// <summary>
/// Keeps a fixed pool of projectiles and fires one every fireRate seconds from projectSpawn.
/// </summary>
public class BossShootScript : MonoBehaviour
{
    public GameObject projectile;
    private GameObject[] proPool;
    public int size = 30;
    public Transform projectSpawn;

    [SerializeField] private float fireRate;
    float coolDownSeconds;
    float cooldDown;
    private float nextFire;


    // Start is called before the first frame update
    void Start()
    {
        proPool = new GameObject[size];
        fillArray(proPool);
        
    }

    // Update is called once per frame
    void Update()
    {
        // With fireRate 2 and a shot at time 10, nextFire becomes 12, so the next shot waits until
        // after 12.
        if(Time.time > nextFire) //Checks if this current time is greater then next fire.
        {
            nextFire = Time.time + fireRate;
            Shoot();
        }
        
    }
    void fillArray(GameObject[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = Instantiate(projectile);

            arr[i].SetActive(false);
        }
    }


    void Shoot()
    {
        // Takes the first inactive projectile; if all 30 are in flight, this tick fires nothing.
        for (int i = 0; i < proPool.Length; i++)
        {
            if(!proPool[i].activeInHierarchy)
            {
                proPool[i].transform.position = projectSpawn.position;

                proPool[i].transform.rotation = projectSpawn.rotation;

                proPool[i].SetActive(true);

                break;
            }
        }
    }
}
