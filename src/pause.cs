/*
 * Pauses the game on Escape and ends it once a boss that has been active disappears. Each frame it
 * works out the pause flag, then applies it to Time.timeScale and the pause menu.
 */
using UnityEngine;

public class pause : MonoBehaviour
{
    public GameObject pauseMenu, boss, winningText;
    private bool isBossTho, endOfGame;

    private bool isPaused;

    private void Update() {
        if (boss.activeInHierarchy)
        {
            // Stays true from the first frame the boss is active, so a later inactive boss means
            // it was defeated.
            isBossTho = true;
        }
          
        // If the time scale was put back to 1 elsewhere while paused, drop the flag so the menu
        // hides below.
        if(isPaused && Time.timeScale == 1) {
            isPaused = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !endOfGame) {
            isPaused = !isPaused;
        }
        else if (isBossTho && !boss.activeInHierarchy && !endOfGame) {
            winningText.SetActive(true);
            isPaused = true;
            endOfGame = true;
        }
        
        if(isPaused) {
            Time.timeScale = 0;
            pauseMenu.SetActive(true);
        }
        else {
            Time.timeScale = 1;
            pauseMenu.SetActive(false);
        }
    }
}
