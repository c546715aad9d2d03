using UnityEngine;

public class LocationLightsOut : MonoBehaviour
{
    public ParticleSystem shockwaves;//Particle system that spawns briefly periodically 
                                     //when life has depleted. Spawns at emitter.

    // Update is called once per frame
    void Update()
    {
        // The shockwaves loop for as long as the light is empty.
        if (EyeManager.eyeHealth <= 0)
        {
            if(!shockwaves.isPlaying)
            {
                shockwaves.Play();
            }
        }
        else if (shockwaves.isPlaying && EyeManager.eyeHealth > 0)
        {
            shockwaves.Stop();
        }
    }
}
