/*
 * On Player contact, refills shared eye health to 100 and hides this pickup.
 */
using UnityEngine;

public class LightPickUp : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            EyeManager.eyeHealth = 100f;
            gameObject.SetActive(false);
        }
    }
}
