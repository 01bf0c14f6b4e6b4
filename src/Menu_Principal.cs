/*
 * Button handlers for the main menu that start the game scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Principal : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadSceneAsync("Scene");
        // Time scale is global and outlives scenes, so it is reset to normal speed here.
        Time.timeScale = 1f;
    }

    public void QuitGame()
    {
        Debug.Log("Quit!");
        Application.Quit();
    }
}
