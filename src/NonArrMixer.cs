/*
 * Plays this object's AudioSource once at a random pitch when audioTrigger changes state: on
 * becoming inactive, or on becoming active if playSoundOnEnable is set. isPlaying latches after a
 * play and is cleared by the opposite state, so the sound is not restarted every frame. Nothing
 * runs while Time.timeScale is zero.
 */
using UnityEngine;

public class NonArrMixer : MonoBehaviour
{
    private AudioSource aSelf;
    public Vector2 pitchRange = Vector2.one;
    public GameObject audioTrigger;
    private bool isPlaying;
    public bool killSoundOnDisable;

    public bool playSoundOnEnable;

    // Start is called before the first frame update
    void Start()
    {
        aSelf = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 0)
        {
            return;
        }
        if (!playSoundOnEnable && !isPlaying && !audioTrigger.activeInHierarchy)
        {
            isPlaying = true;
            PlaySound();
        }
        else if (!playSoundOnEnable && audioTrigger.activeInHierarchy)
        {
            isPlaying = false;
        }
        

        if(playSoundOnEnable && !isPlaying && audioTrigger.activeInHierarchy)
        {
            isPlaying = true;
            PlaySound();
        } else if (playSoundOnEnable && !audioTrigger.activeInHierarchy)
        {
            isPlaying = false;
        }

        // With killSoundOnDisable set, the source is stopped on every frame the trigger is
        // inactive.
        if(killSoundOnDisable && !audioTrigger.activeInHierarchy)
        {
            aSelf.Stop();
        }

    }

    private void PlaySound()
    {
        // The float Range includes both ends; the default of (1, 1) keeps pitch at 1.
        float newPitch = Random.Range(pitchRange.x, pitchRange.y);
        aSelf.pitch = newPitch;

        aSelf.Play();
    }
}
