/*
 * Escape toggles pausing by switching the pause panel and setting the global time scale. Once
 * IsDead is set from outside, every frame freezes time and shows the death panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause_Menu : MonoBehaviour
{

    /// <summary>
    /// Static, so the value survives scene reloads unless Resume or loadMenu clears it.
    /// </summary>
    public static bool GamePaused = false;
    public bool IsDead;

    public GameObject PauseMenu;
    public GameObject DeathMenu;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (GamePaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
                
        }

        // This check runs after the Escape handling, so a Resume while dead is undone in the same
        // frame.
        if(IsDead == true)
        {
            Time.timeScale = 0f;
            DeathMenu.SetActive(true);
        }

    }


    public void Resume()
    {
        GamePaused = false;
        PauseMenu.SetActive(false);
        Time.timeScale = 1.0f;

    }

    void Pause()
    {
        GamePaused = true;
        PauseMenu.SetActive(true);
        Time.timeScale = 0f;

    }

    public void loadMenu()
    {
        // Time scale persists across scene loads, so it is restored before going back to the menu.
        Time.timeScale = 1f;
        GamePaused = false;
        SceneManager.LoadSceneAsync("Menu");
    }
}
