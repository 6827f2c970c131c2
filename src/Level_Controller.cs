/*
 * Turns the 1-based GameManager.CurrentLevel into an array index, activates that level in Awake
 * and moves the Train to the matching spawn in Start; level 3 uses Levels[2] and
 * player_positions[2].
 */
using UnityEngine;

public class Level_Controller : MonoBehaviour {

    public const int NUMBER_OF_LEVELS = 11;

    public Transform[] player_positions;
    public GameObject[] Levels;
    public Transform Train;

    int level_num = -1;

    private void Awake()
    {
        level_num = GameManager.CurrentLevel - 1;

        if (level_num >= 0)
        {
            Levels[level_num].SetActive(true);
         
        }
    }

    private void Start()
    {
        if (level_num >= 0)
        {
            Transform Train_Pos = player_positions[level_num];

            Train.position = Train_Pos.position;
            Train.rotation = Train_Pos.rotation;
        }
    }
}
