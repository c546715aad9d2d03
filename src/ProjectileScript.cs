using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileScript : MonoBehaviour
{
    /// <summary>
    /// The projectile deactivates 14 seconds after Start and then returns to the pool.
    /// </summary>
    private float sec = 14f;
    // Start is called before the first frame update
    void Start()
    {
        //Calls the coroutine at start
        StartCoroutine(LateCall());
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 10 units per second along its own forward axis.
        transform.Translate(Vector3.forward * Time.deltaTime * 10); //Projectile Speed

    }

    //Coroutine
    IEnumerator LateCall()
    {
        yield return new WaitForSeconds(sec);

        gameObject.SetActive(false);
    }
}
