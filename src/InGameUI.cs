/*
 * Switches from the in-game canvas to the pause canvas and freezes scaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour
{
    public static InGameUI instance;
    public GameObject InGameCanvas;
    public GameObject PauseCanvas;

    private void awake()
    {
        instance = this;
    }
    public void OnPauseClick()
    {
        InGameCanvas.SetActive(false);
        PauseCanvas.SetActive(true);
        // Zero stops time-scaled movement and physics.
        Time.timeScale = 0;
    }
}
