/*
 * Holds a level button's label and an unlocked number, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Text LevelText;
    public int unlocked;
}
