/*
 * Menu button handlers that load the endless-mode scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{
    // Scene Selection
    public void PlayGame()
    {
        SceneManager.LoadScene("Endless Mode");
    }

    // Quit Game
    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Quit");
    }

}
