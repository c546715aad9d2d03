/*
 * Plays this object's AudioSource once when either particle system starts, at beegVolume if beeg
 * is playing and otherwise at smolVolume, and rearms only after both systems have stopped.
 */
using UnityEngine;

public class burnoutEyesSound : MonoBehaviour
{
    private AudioSource aSelf;
    public ParticleSystem beeg;
    public ParticleSystem smol;
    public float beegVolume = 0.1f;
    public float smolVolume = 0.03f;
    private bool isplaying;
    
    // Start is called before the first frame update
    void Start()
    {
        aSelf = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // beeg is checked first, so when both play at once the beegVolume level is used.
        if(!isplaying && beeg.isPlaying)
        {
            isplaying = true;
            aSelf.volume = beegVolume;
            aSelf.Play();
        } else if (!isplaying && smol.isPlaying)
        {
            isplaying = true;
            aSelf.volume = smolVolume;
            aSelf.Play();
        }

        if(isplaying && !beeg.isPlaying && !smol.isPlaying)
        {
            isplaying = false;
        }
    }
}
