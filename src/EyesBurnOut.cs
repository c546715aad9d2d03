using UnityEngine;

public class EyesBurnOut : MonoBehaviour
{
    public Transform eyeLocation;
    public ParticleSystem smolLightning;//Particle system that spawns briefly periodically 
                                        //when life has depleted. Spawns at emitter.
    private bool burnOut;

    // Update is called once per frame
    void Update()
    {
        // burnOut makes the effect play once per emptying instead of every frame.
        if(EyeManager.eyeHealth <= 0 && !burnOut)
        {
            burnOut = true;
            smolLightning.transform.position = eyeLocation.position;
            smolLightning.Play();
        }

        else if (EyeManager.eyeHealth > 0 && burnOut)
        {
            burnOut = false;
        }
    }
}
