/*
 * Holds static game state shared across scenes: the 1-based CurrentLevel, the ad-result flag and
 * the AdFor target screen. In its first instance's Start it seeds missing PlayerPrefs defaults and
 * then loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    #region Initializer

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }

            return instance;
        }

    }

    #endregion

    /// <summary>
    /// Level_Controller reads this as level_num + 1; MainUI and Play_UI write it before loading the
    /// Play scene.
    /// </summary>
    public static int CurrentLevel = 1;

    public static bool isAds;
    /// <summary>
    /// Set to "Main" or "Play" before a rewarded ad so AdsManager.HandleShowResult knows which
    /// screen to notify.
    /// </summary>
    public static string AdFor = string.Empty;

    private static GameManager instance;

   
    private void Awake()
    {
        // Resets speed because pause, game-over and fuel screens leave Time.timeScale near zero.
        Time.timeScale = 1;
    }

    void Start ()
    {

        if (instance && instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // Each key is written only when absent, so later launches never overwrite an existing
            // save.
            if(!PlayerPrefs.HasKey("Sound"))
            {
                PlayerPrefs.SetFloat("Sound",0);
            }
            if (!PlayerPrefs.HasKey("Petrol"))
            {
                PlayerPrefs.SetFloat("Petrol", 1);
            }
            if (!PlayerPrefs.HasKey("Env"))
            {
                PlayerPrefs.SetString("Env", "Day");
            }
            if (!PlayerPrefs.HasKey("LevelUnlocked"))
            {
                PlayerPrefs.SetInt("LevelUnlocked",1);
            }
            if (!PlayerPrefs.HasKey("EnvType"))
            {
                PlayerPrefs.SetString("EnvType", "Day");
            }
            if (!PlayerPrefs.HasKey("QualitySetting"))
            {
                PlayerPrefs.SetInt("QualitySetting",0);
            }
            if (!PlayerPrefs.HasKey("startCoins"))
            {
                PlayerPrefs.SetString("startCoins","No");
            }
            for (int i = 1; i <= 10; i++)
            {
                if (!PlayerPrefs.HasKey("Level" + i))
                {
                    PlayerPrefs.SetInt("Level" + i, 0);
                }
            }


            SceneManager.LoadScene("Main");
        }
       
    }

   public string Sound()
    {
        // Toggles the stored value: only an exact "On" becomes "Off", and anything else, including
        // a missing key, becomes "On".
        if (PlayerPrefs.GetString("Sound").Equals("On"))
        {
            PlayerPrefs.SetString("Sound", "Off");
            return "Off";
        }

        PlayerPrefs.SetString("Sound", "On");
        return "On";
    }
}
