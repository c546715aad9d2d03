using UnityEngine;

/// <summary>
/// Swaps to the glow material while the light is empty.
/// </summary>
public class ColorSwitchOnEyeLife : MonoBehaviour
{
    private Renderer self;
    Material original;
    public Material GlowMat;
    // Start is called before the first frame update
    void Start()
    {
        self = GetComponent<Renderer>();
        // Reading material gives this renderer its own instance, which is kept to restore later.
        original = self.material;
    }

    // Update is called once per frame
    void Update()
    {
        if (EyeManager.eyeHealth <= 0)
        {
            self.material = GlowMat;
        }
        else
        {
            self.material = original;
        }
    }
}
