using UnityEngine;

public class DestinationPoint : MonoBehaviour
{

    public GameObject LevelCompletePanel;
 
    private void OnTriggerEnter(Collider other)
    {
        // Only the Train-tagged vehicle completes the level; this always writes the Level2 flag.
        if (other.tag == "Train")
        {
            LevelCompletePanel.SetActive(true);
            PlayerPrefs.SetInt("Level2", 1);
        }
  
    }
 }
