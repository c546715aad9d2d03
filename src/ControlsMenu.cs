/*
 * Switches a menu between three views, starting buttons, instruction panels and control images, by
 * turning whole GameObject arrays on and off and showing the back button on the two sub-views.
 */
using UnityEngine;

public class ControlsMenu : MonoBehaviour
{
    public GameObject[] startingMenuButtons;

    public GameObject backButton;

    public GameObject[] ControlImages;

    public GameObject[] Instructions;

    public void displayMenu()
    {
        backButton.SetActive(false);

        disableObjArray(ControlImages);
        disableObjArray(Instructions);
        enableObjArray(startingMenuButtons);
    }

    /// <summary>
    /// This and displayControls hide only the starting buttons, not the other panel set, so they
    /// depend on displayMenu having hidden both panel arrays first.
    /// </summary>
    public void displayInstructions()
    {
        backButton.SetActive(true);
        disableObjArray(startingMenuButtons);
        enableObjArray(Instructions);
    }

    public void displayControls()
    {
        backButton.SetActive(true);
        disableObjArray(startingMenuButtons);
        enableObjArray(ControlImages);

    }


    /// <summary>
    /// Every element must be assigned; an empty slot throws when SetActive is called on it.
    /// </summary>
    private void disableObjArray(GameObject[] arrayGame)
    {
        for(int i = 0; i < arrayGame.Length; i++)
        {
            arrayGame[i].SetActive(false);
        }
    }

    private void enableObjArray(GameObject[] arrayGame)
    {
        for (int i = 0; i < arrayGame.Length; i++)
        {
            arrayGame[i].SetActive(true);
        }
    }
}
