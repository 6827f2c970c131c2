using UnityEngine;

public class DestinationPoint : MonoBehaviour
{

    public GameObject LevelCompletePanel;
 
    private void OnTriggerEnter(Collider other)
    {
        // Only the Train-tagged vehicle completes the level; it sets the next level's flag.
        if (other.tag == "Train")
        {
            LevelCompletePanel.SetActive(true);
            PlayerPrefs.SetInt("Level" + (GameManager.CurrentLevel + 1), 1);
        }
  
    }
 }
