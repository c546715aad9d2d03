/*
 * Moves the object back and forth along travelDistance, centred on its starting position.
 */
using UnityEngine;

public class pingPongTransform : MonoBehaviour
{
    public Vector3 travelDistance = new Vector3();

    private Vector3 startingPoint, target;
    public float speed = 1;

    void Start()
    {
        startingPoint = transform.position;
        target = startingPoint - travelDistance * 0.5f;
    }

    void Update()
    {
        if (transform.position == target)
        {
            // Flipping the sign swaps the end point. For example, with travelDistance (4,0,0) from
            // the origin, the targets alternate between -2 and +2 on x.
            travelDistance *= -1;
            target = startingPoint - travelDistance * 0.5f;
        }

        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
