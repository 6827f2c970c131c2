/*
 * Runs the main menu. On the first run it grants 100 starting coins, then unlocks level buttons up
 * to the saved LevelUnlocked count and shows the sound icon that matches AudioListener.pause.
 * Rewarded ads are requested through AdsManager with AdFor set to "Main", and AdsManager calls
 * back into GotCoin, AdsSkip or CheckConnection to open the matching panel. Choosing a level
 * stores it in GameManager.CurrentLevel before the Play scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUI : MonoBehaviour {

    private AudioSource audiosource; 
    public GameObject MainPanel;
    public GameObject LevelSelectionPanel;
    public GameObject LoadingPanel;
    public GameObject AudioSource;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public Button[] ButtonArray;
    public GameObject checkConnectionPanel;
    public GameObject adsSkipPanel;
    public GameObject rewardedAdsPanel;
    public Text totalCoins;
    
    // Use this for initialization
    void Awake () {
        // Restores normal speed after gameplay screens that leave Time.timeScale near zero.
        Time.timeScale = 1;

    }

    void Start ()
    {
        // GameManager seeds "No", so this grant runs once per save, and afterwards the flag stays
        // "Yes".
        if(PlayerPrefs.GetString("startCoins").Equals("No"))
        {
            PlayerPrefs.SetString("startCoins", "Yes");
            PlayerPrefs.SetInt("LevelCoins",100);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("LevelCoins"));
        }

        int levelsunlocked = PlayerPrefs.GetInt("LevelUnlocked");
        // ButtonArray needs at least LevelUnlocked entries, each with a child named LockedImage;
        // with LevelUnlocked 3, buttons 0 to 2 are enabled.
        for (int i = 0; i < levelsunlocked; i++)
        {
            ButtonArray[i].interactable = true;
            ButtonArray[i].transform.Find("LockedImage").gameObject.SetActive(false);
        }
        if (AudioListener.pause == false)
        {
            SoundOn.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Reading PlayerPrefs every frame shows coins as soon as any method saves them.
        totalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    public void RewardedAds()
    {
        GameManager.AdFor = "Main";
        AdsManager.Instance.ShowRewardedVideoAd();
    }


    public void GotCoin()
    {
        rewardedAdsPanel.SetActive(true);
    }
    public void GotCoinContinue()
    {
        rewardedAdsPanel.SetActive(false);
        // The 75 coins are added only when the player confirms the reward panel, not when the ad
        // finishes.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 75);
    }


    public void CheckConnection()
    {
        checkConnectionPanel.SetActive(true);
    }

    public void ConnectionFail()
    {
        checkConnectionPanel.SetActive(false);
    }

    public void AdsSkip()
    {
        adsSkipPanel.SetActive(true);
    }
    public void OnBackAdsSkip()
    {
        adsSkipPanel.SetActive(false);
    }

  public void OnplayClick()
    {
        MainPanel.SetActive(false);
        LevelSelectionPanel.SetActive(true);
    }

    public void exit()
    {
        Application.Quit();
        
    }
    public void settings()
    {

    }
    public void OnClickSoundOff()
    {
        SoundOff.SetActive(false);
        SoundOn.SetActive(true);
         Time.timeScale = 1;
    }
    public void OnClickSoundOn()
    {
        SoundOff.SetActive(true);
        SoundOn.SetActive(false);
        audiosource = GetComponent<AudioSource>();
        // Mute is flipped rather than set, so repeated calls alternate between muted and unmuted.
        audiosource.mute = !audiosource.mute;
        Time.timeScale = 0.0001f;

    }

    public void OnSound()
    {
        // The pause check means the icons change only when the audio state actually changes.
        if (AudioListener.pause == false)
        {
            AudioListener.pause = true;
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }  
    }
    public void OffSound()
    {
        if (AudioListener.pause == true)
        {
            AudioListener.pause = false;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
    }

    public void sound()
    {

    }



    public void OnLevelSelected(int LevelToPlay)
    {
        // Set before the scene load so Level_Controller in the Play scene picks this level.
        GameManager.CurrentLevel = LevelToPlay;

        LoadingPanel.SetActive(true);

        SceneManager.LoadScene("Play");
    }

    public void back()
    {
        LevelSelectionPanel.SetActive(false);
        MainPanel.SetActive(true);
    }

    //-----rate us----
    public void rateUs()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.tractor.cargo");
    }
}
