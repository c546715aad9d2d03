/*
 * Keeps one music player alive across scene loads and crossfades two sources by whether the object
 * tagged Lights is active. The lights are looked up only in build index 1; a duplicate waking
 * there passes its lookup to the surviving instance and destroys itself. Inactive lights give
 * darkMusic at maxVolume; missing or active lights give mainMusic at maxVolume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMusicPlayer : MonoBehaviour
{
    private static InGameMusicPlayer instance;
    
    public AudioSource mainMusic;

    public AudioSource darkMusic;

    public float maxVolume = 0.2f;
    public float minVolume;

    private int sceneInt;
    private GameObject lights;

    public static InGameMusicPlayer Instance
    {
        get { return instance;}
    }
    private void Awake()
    {
        sceneInt = SceneManager.GetActiveScene().buildIndex;

        if (sceneInt == 1)
        {
            lights = GameObject.FindGameObjectWithTag("Lights");
        }
        
        if(instance != null && instance != this)
        {
            if (lights != null)
            {
                // Handing over the lights lets the persistent player react to the new scene's
                // lights instead of a destroyed reference.
                instance.lights = lights;
            }
            Destroy(this.gameObject);
            // Returning keeps the duplicate from being marked DontDestroyOnLoad.
            return;
        } else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        
    }

    private void Update()
    {
        if(lights != null && !lights.activeInHierarchy)
        {
            darkMusic.volume = maxVolume;
            mainMusic.volume = minVolume;
        } else if(lights == null || lights.activeInHierarchy)
        {
            darkMusic.volume = minVolume;
            mainMusic.volume = maxVolume;
        }
    }
}
