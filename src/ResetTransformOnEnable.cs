/*
 * On disable, moves this object to the world origin with no rotation.
 */
using UnityEngine;

public class ResetTransformOnEnable : MonoBehaviour
{
    void OnDisable()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
    }
}
