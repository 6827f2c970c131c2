/*
 * Waits three seconds after the vehicle first hits a GameEnd-tagged object, then shows Play_UI's
 * game-over screen unless it is already open; isgameover keeps repeated collisions from queueing
 * more waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOver : MonoBehaviour {

    Play_UI play_ui;
    bool isgameover;
	// Use this for initialization
	void Start ()
    {
        play_ui = (Play_UI)FindObjectOfType(typeof(Play_UI));

    }

    void OnCollisionEnter(Collision Other)
    {
        if(Other.gameObject.tag=="GameEnd" && isgameover==false)
        {
            isgameover = true;
            StartCoroutine(wait());
        }
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        if(play_ui.GameOverPanel.activeInHierarchy==false)
         play_ui.GameOver();
    }
}
