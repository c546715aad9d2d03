/*
 * Tracks an enemy's hit points and deactivates the object when they reach zero. Triggers tagged
 * PlayerAttack take one point at most once per dmgTimer seconds, and pressing F while eye health
 * exceeds 50 takes three. On disable a kill is counted and health and the damage flag are
 * restored, so a pooled enemy comes back at full strength.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int enemyHealth = 3;
    //sets health for initial enemy of default value 3
    public float dmgTimer = 0.2f;
    private bool dmgable = true;
    /// <summary>
    /// Saved in Awake so OnDisable can restore the inspector value.
    /// </summary>
    private int orgHealth;
    void Awake()
    {
        //saves values
        orgHealth = enemyHealth;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && EyeManager.eyeHealth > 50f)
        {
            enemyHealth -= 3;
        }
        if (enemyHealth <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        if (enemyHealth <= 0)
        {
            EnemyCounter.deadEnemies++;
        }
        enemyHealth = orgHealth;

        // Deactivation stops running coroutines, so a pending dmgCooldown would never clear the
        // flag; resetting it here keeps a re-enabled enemy hittable.
        dmgable = true;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PlayerAttack") && dmgable)
        {
            dmgable = false;
            enemyHealth--;
            StartCoroutine(dmgCooldown()); //enemy cant be hit immediately
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("PlayerAttack") && dmgable)
        {
            dmgable = false;
            enemyHealth--;
            StartCoroutine(dmgCooldown()); //enemy cant be hit immediately
        }
    }

    IEnumerator dmgCooldown()
    {
        yield return new WaitForSeconds(dmgTimer);
        dmgable = true;
    }
}
