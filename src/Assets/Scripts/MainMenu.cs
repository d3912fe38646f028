/*
 * Menu button handlers: one loads the scene named "Tutorial", one loads the scene whose name is
 * passed from the button event, and one quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject beginButton;
    public GameObject exitButton;

    public void StartBtn()
    {
        SceneManager.LoadScene("Tutorial");
    }

    public void LoadGameBtn(string newGameLevel)
    {
        SceneManager.LoadScene(newGameLevel);
    }

    public void ExitGameBtn()
    {
        Application.Quit();
    }

}
