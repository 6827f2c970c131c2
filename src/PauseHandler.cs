/*
 * Leaves the pause screen: resume restores the in-game canvas and normal time, restart reloads the
 * active scene, exit loads the scene named Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseHandler : MonoBehaviour
{
    public static PauseHandler instance;
    public GameObject InGameCanvas;
    public GameObject PauseCanvas;

    private void awake()
    { 
        instance = this;
        gameObject.SetActive(false);
    }
    public void OnResumeClick()
    { 
        
        PauseCanvas.SetActive(false);
        InGameCanvas.SetActive(true);
        Time.timeScale = 1;
    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        PauseCanvas.SetActive(false);
        InGameCanvas.SetActive(true);
        // Time scale is global and survives a scene load, so it is reset here.
        Time.timeScale = 1;
    }
    public void ExitClick()
    {
        SceneManager.LoadScene("Main");
    }
}
