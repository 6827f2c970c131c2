/*
 * Keeps a game-wide mute setting in PlayerPrefs, with 0 meaning sound on; Awake applies it to
 * AudioListener volume and the icon, and the click handler flips both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundHandler : MonoBehaviour
{
    public static SoundHandler instance;

    public Sprite sound_on;
    public Sprite sound_off;

    public Image image_sprite;

    private string store_sound = "store_sound";
    // 0 yes
    // 1 no

    void Awake()
    {
        instance = this;
        load_sound();
    }

    void load_sound()
    {
        // An unset key reads as 0, so sound starts on.
        if (PlayerPrefs.GetInt(store_sound) == 0)
        {
            AudioListener.volume = 1;
            image_sprite.sprite = sound_on;
        }
        else
        {
            AudioListener.volume = 0;
            image_sprite.sprite = sound_off;
        }
    }

    public void on_click_change_sound()
    {
        if (PlayerPrefs.GetInt(store_sound) == 0)
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt(store_sound, 1);
            image_sprite.sprite = sound_off;
        }
        else
        {
            // Any nonzero stored value lands here and is reset to 0.
            AudioListener.volume = 1;
            PlayerPrefs.SetInt(store_sound, 0);
            image_sprite.sprite = sound_on;
        }
    }
}
