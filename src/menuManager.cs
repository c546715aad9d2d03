/*
 * Scene-flow actions: FadeOut and FadeToTitle only set triggers on the screen fader Animator,
 * NextScene loads the next build index, TitleScreen loads index 0, and SetTIme restores normal
 * time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuManager : MonoBehaviour
{
    public Animator screenFader;

    public void FadeOut()
    {
        screenFader.SetTrigger("FadeOut");
    }

    public void NextScene()
    {
        // The last scene in the build order must not call this, since no next index exists.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void TitleScreen()
    {
        SceneManager.LoadScene(0);
    }

    public void FadeToTitle()
    {
        screenFader.SetTrigger("ToTitle");
    }

    public void SetTIme()
    {
        Time.timeScale = 1;
    }
}
