using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases the object tagged "Player" while it is within lookRadius.
/// </summary>
public class EnemyController : MonoBehaviour
{
    [SerializeField] private float lookRadius;

    private Transform target;

    private NavMeshAgent agent;

    
    
    void Awake()
    {
        // Needs an object tagged "Player" in the scene when this wakes, or this line throws.
        target = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponent<NavMeshAgent>();

        
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        /* This line of code calculates the distance between the target's position and this object's position,
       storing it in the variable "distance" to see if something is within a certain radius
        */

        if (distance <= lookRadius)
        {
            agent.SetDestination(target.position);

            // The agent stops short of the target, so facing is turned by hand once inside
            // stoppingDistance.
            if (distance <= agent.stoppingDistance)
            {
                FaceTarget();
            }
        }

    }

    void FaceTarget()
    {
        Vector3 direction = (target.position - transform.position).normalized; //creates direction based off of normalizing a variable

        // The y component is dropped so the enemy turns only about the vertical axis and never
        // tilts.
        Quaternion lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 10f);



    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawWireSphere(transform.position, lookRadius);
    }
}
