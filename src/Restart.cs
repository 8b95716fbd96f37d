/*
 * Button handlers that reload the endless-mode scene or return to the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{

    public void RestartGame()
    {
        SceneManager.LoadScene("Endless Mode");
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("Menu");
    }

}
