/*
 * Drives Cinemachine camera noise from the left mouse button. While the button is held and
 * playerHealth.health equals 3, the shake timer is refilled each frame and both fist objects are
 * hidden; otherwise the fists are shown. Amplitude and frequency stay applied until the timer
 * counts down to zero, so the shake lasts shakeDuration seconds past the last qualifying frame.
 */
using Cinemachine;
using UnityEngine;

public class CameraShakeScript : MonoBehaviour
{
    public float shakeDuration = 0.3f;

    public float shakeAmplitude = 1.2f;

    public float shakeFrequency = 2f;

    private float shakeElapsedTime;

    // Cinemachine Shake
    public CinemachineVirtualCamera virtualCamera;

    public GameObject lFist;
    public GameObject rFist;

    private CinemachineBasicMultiChannelPerlin virtualCamNoise;


    // Start is called before the first frame update
    void Start()
    {
        if (virtualCamera != null)
        {
            // Without a Perlin noise stage on the camera this lookup yields nothing, and the guard
            // in Update then skips all shaking.
            virtualCamNoise = virtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && playerHealth.health == 3)
        {
            shakeElapsedTime = shakeDuration;
            lFist.SetActive(false);
            rFist.SetActive(false);
            
        }
        
        
        else
        {
            lFist.SetActive(true);
            rFist.SetActive(true);
        }
        
        
        // If the Cinemachine componet is not set, avoid update
        if (virtualCamera != null && virtualCamNoise != null)
        {
            // Example: with shakeDuration 0.3 at 60 frames per second, about 18 frames of shake
            // follow the last held frame.
            if (shakeElapsedTime > 0)
            {
                virtualCamNoise.m_AmplitudeGain = shakeAmplitude;
                virtualCamNoise.m_FrequencyGain = shakeFrequency;

                // Reduce shakeElapsedTime
                shakeElapsedTime -= Time.deltaTime;
            }
            else
            {
                virtualCamNoise.m_AmplitudeGain = 0f;
                shakeElapsedTime = 0f;
            }
        }
        
    }
   
}
