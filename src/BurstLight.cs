/*
 * Pressing F while shared eye health is above 50 spends all of it and plays the ultimate particle
 * effect at the eye's position.
 */
using UnityEngine;

public class BurstLight : MonoBehaviour
{
    public ParticleSystem psUltimate;
    public Transform eyeLocation;

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.F) && EyeManager.eyeHealth > 50f)
        {
            EyeManager.eyeHealth = 0;
            psUltimate.transform.position = eyeLocation.position;
            psUltimate.Play();
        }
    }
}
