using UnityEngine;

public class handPickup : MonoBehaviour
{
    private AudioSource aSelf;
    private bool playable;
    // Start is called before the first frame update
    void Start()
    {
        aSelf = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // playable is false until the first disable, so no sound plays on the very first enable.
        if (playable)
        {
            aSelf.Play();
        }
    }

    void OnDisable()
    {
        playable = true;
    }
}
