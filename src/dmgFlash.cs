/*
 * Flashes every material on this object's Renderer to the flashColor emission when hit, then
 * restores each saved emission. A hit is a collision with an Enemy or EnemyAttack tagged object
 * whose tag differs from this one, or a collision or trigger with PlayerAttack. Each hit clears
 * isDmgable and dmgFlashy restores it after flashesPerHit on-off cycles; Flash runs the same
 * sequence without touching the flag. Disabling stops a running flash and restores emission, so
 * pooled objects reappear unflashed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dmgFlash : MonoBehaviour
{
    public Color flashColor = Color.white;
    private Renderer rSelf;
    Material[] materials;
    public float dmgCooldownTimer = 1f;
    private bool isDmgable = true;
    public int flashesPerHit = 2;
    public bool originalEmissionBlack = true;

    private Color[] orgEmissive;
    void Awake()
    {
        rSelf = GetComponent<Renderer>();
        materials = new Material[rSelf.materials.Length];
        // Renderer.materials returns this renderer's own material instances, so the emission
        // changes below leave the shared material assets alone.
        materials = rSelf.materials;

        //saving emission color for material
        orgEmissive = new Color[rSelf.materials.Length];

        for (int i = 0; i < rSelf.materials.Length; i++)
        {
            //Checks if the material is orgignally black or not
            if (originalEmissionBlack)
            {
                // With originalEmissionBlack set, the saved emission is black whatever the
                // material had.
                orgEmissive[i] = Color.black;
            }else if (!originalEmissionBlack)
            {
                orgEmissive[i] = materials[i].GetColor("_EmissionColor");
            }        

            // Writing the saved color back at once makes every material start from the emission
            // that later flashes return to.
            materials[i].SetColor("_EmissionColor", orgEmissive[i]);
        }
    }

    void setDefaultEmission ()
    {
        for (int i = 0; i < rSelf.materials.Length; i++)
        {
            materials[i].SetColor("_EmissionColor", orgEmissive[i]);
        }
    }

    void setFlashyEmission()
    {
        for (int i = 0; i < rSelf.materials.Length; i++)
        {            
            // Example: white times 1.5 is 1.5 on each channel, brighter than plain flashColor for
            // HDR emission.
            materials[i].SetColor("_EmissionColor", flashColor * 1.5f);
        }
    }

    void OnEnable()
    {
        setDefaultEmission();
    }

    void OnDisable()
    {
        // A flash cut off mid-cycle would leave the glow color and isDmgable false, so both are
        // reset here.
        StopAllCoroutines();
        setDefaultEmission();
        isDmgable = true;
    }

    public void Flash()
{

        StartCoroutine(dmgFlashy());

    }

    void OnCollisionEnter(Collision collision)
    {
        // The tag comparison keeps objects sharing a tag, such as two enemies, from flashing each
        // other.
        if(isDmgable && this.gameObject.tag != collision.gameObject.tag)
        {
            if(collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("EnemyAttack"))
            {
                isDmgable = false;
                StartCoroutine(dmgFlashy());
            }
        }
        if(isDmgable && collision.gameObject.CompareTag("PlayerAttack"))
        {
            Debug.Log("hit by player");
            isDmgable = false;
            StartCoroutine(dmgFlashy());
        }
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("PlayerAttack") && isDmgable)
        {
            isDmgable = false;
            StartCoroutine(dmgFlashy());
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("PlayerAttack") && isDmgable)
        {
            isDmgable = false;
            StartCoroutine(dmgFlashy());
        }
    }

    /// <summary>
    /// Each cycle lasts 0.1 seconds; with flashesPerHit 2, the object can be hit again about 0.2
    /// seconds after a hit.
    /// </summary>
    public IEnumerator dmgFlashy()
    {
        for (int i = 0; i < flashesPerHit; i++)
        {
            setFlashyEmission();
            yield return new WaitForSeconds(0.05f);

            setDefaultEmission();
            yield return new WaitForSeconds(0.05f);
        }
        isDmgable = true;

        
    }


}
