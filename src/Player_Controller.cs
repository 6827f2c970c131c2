/*
 * When the vehicle enters a Destination-tagged trigger, this script disables that trigger's
 * BoxCollider so it fires only once. It then waits three seconds of scaled time and calls
 * Play_UI.OnGameComplete to pay coins and unlock levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Controller : MonoBehaviour {

    public GameObject GameCompletepanel;
    public GameObject GameOverPanel;
    public GameObject PausePanel;
    public GameObject PlayPanel;
    private void Awake()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Destination")
        {
          
            other.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine("waitforcomplete");
            Debug.Log("range");
        }
    }
    IEnumerator waitforcomplete()
    {
        yield return new WaitForSeconds(3);
        Play_UI play_ui = (Play_UI)FindObjectOfType(typeof(Play_UI));
        play_ui.OnGameComplete();
    }
}
