/*
 * Each time the object is enabled, pushes its Rigidbody with an explosion centered just below and
 * randomly beside it and gives it a random spin on each axis; disabling clears its linear
 * velocity.
 */
using UnityEngine;

public class explosionOnEnable : MonoBehaviour
{
    public float explosionPower = 750f;

    private Rigidbody rb;

    private Vector3 randomAdjustment;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        randomAdjustment = new Vector3(Random.Range(-0.5f, 0.5f), 0.35f, Random.Range(-0.5f, 0.5f));
    }

    void OnEnable()
    {

        randomAdjustment = new Vector3(Random.Range(-0.5f,0.5f), 0.35f, Random.Range(-0.5f, 0.5f));

        // The center lies 0.35 below, giving the push an upward part; the offset is at most about
        // 0.79, inside the 1.0 radius.
        rb.AddExplosionForce(explosionPower, transform.position - randomAdjustment, 1.0f);

        rb.angularVelocity = new Vector3(Random.Range(-45f, 45f), Random.Range(-45f, 45f), Random.Range(-45f, 45f));

    }

    private void OnDisable()
    {
        rb.velocity = Vector3.zero;
    }
    
}
