/*
 * Drains the shared static eyeHealth from 100 toward zero over eyeLifeTime seconds, scales the eye
 * bar's width to match, and turns the scene light off once it runs out.
 */
using UnityEngine;

public class EyeManager : MonoBehaviour
{
    public float eyeLifeTime = 20f;

    public static float eyeHealth = 100f;

    public GameObject sceneLight;

    public GameObject eyeBar;
    void Awake()
    {
        eyeHealth = 100;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with eyeLifeTime 20 this drains 5 per second; the value can go below zero.
        eyeHealth -= Time.deltaTime * (100 / eyeLifeTime);

        if (eyeHealth > 0)
        {
            eyeBar.transform.localScale = new Vector3(eyeHealth / 100f, 1, 1);
            sceneLight.SetActive(true);
        } else
        {
            eyeBar.transform.localScale = new Vector3(0, 1, 1);
            sceneLight.SetActive(false);

        }
    }
}
