/*
 * Drives the gameplay HUD with two coroutines running together. One counts down from 200 and ends
 * in GameOver; the other drains the saved Petrol value and, when it runs out, stops the countdown,
 * opens the refill panel and nearly freezes time. Fuel is restored either for 25 coins or through
 * a rewarded ad, after which both coroutines restart. Finishing a level pays coins by the time
 * left and may unlock the next level, while pause and game-over screens hold Time.timeScale near
 * zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Play_UI : MonoBehaviour {

    public static Play_UI instance;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject GameCompletepanel;
    public GameObject PlayPanel;
    public GameObject NextButton;
    public GameObject refillFuelPanel;
    public GameObject notEnoughCoin;
    public GameObject rewardedAdsPanel;
    public GameObject checkConnectionPanel;
    public GameObject adsSkipPanel;

    public Sprite Arrows;
    public Sprite Steering;
    public Button ChangeControlBtn;


    // Petrol
    public Image PetrolFillImage;
    int cameracount;
    public Text totalCoins;

    public Text timertext;
    /// <summary>
    /// Counts down once per second of scaled time; it is not reset on refill, so the countdown
    /// resumes where it stopped.
    /// </summary>
    int timervalue = 200;

    void awake()
    {
         instance = this;
         gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    void Start ()
    {
        
        totalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
       
        // Both coroutines are started by name so that StopCoroutine("timerco") can stop the timer,
        // because Unity's string overload only stops coroutines started that way.
        StartCoroutine("PetrolCo");
        StartCoroutine("timerco");

        // Syncs the control button's sprite with the saved steering mode: Arrows while the
        // steering wheel is on, Steering otherwise; accelerometer steering is always switched off.
        if (RCC_Settings.Instance.useSteeringWheelForSteering == true)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            ChangeControlBtn.image.sprite = Arrows;
        }

        else if (RCC_Settings.Instance.useSteeringWheelForSteering == false)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ChangeControlBtn.image.sprite = Steering;
        }
        else
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ChangeControlBtn.image.sprite = Steering;
        }

    
    }
	
	// Update is called once per frame
	void Update ()
    {
        timertext.text = timervalue.ToString();
    }

    IEnumerator PetrolCo()
    {

        // Petrol lives in PlayerPrefs, so fuel carries over between levels and sessions; a full
        // tank of 1 lasts about ten 25-second steps, and the waits stretch while Time.timeScale is
        // near zero.
        while (PlayerPrefs.GetFloat("Petrol") >= 0.1f)
        {
            yield return new WaitForSeconds(25);

            PlayerPrefs.SetFloat("Petrol", PlayerPrefs.GetFloat("Petrol")-0.1f);
            PetrolFillImage.fillAmount = PlayerPrefs.GetFloat("Petrol");


        }
        PetrolFillImage.fillAmount = 0;       
        StopCoroutine("timerco");
        refillFuelPanel.SetActive(true);
        // A near-zero scale halts movement and scaled waits while the refill panel is open.
        Time.timeScale = 0.00001f;

    }

    public void RefillFuel()
    {
        // Refilling costs 25 coins: with 30 coins the player is left with 5 and a full tank, and
        // with 20 the not-enough-coins panel opens instead.
        if (PlayerPrefs.GetInt("TotalCoins") >= 25)
        {
            refillFuelPanel.SetActive(false);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins")-25);
            PetrolFillImage.fillAmount = 1;
            Time.timeScale = 1;
            PlayerPrefs.SetFloat("Petrol", 1);
            StartCoroutine("timerco");
            StartCoroutine("PetrolCo");
        }
        else
        {
            notEnoughCoin.SetActive(true);
            refillFuelPanel.SetActive(false);
        }
    }

    public void NotEnoughCoin()
    {
        refillFuelPanel.SetActive(true);
        notEnoughCoin.SetActive(false);
    }

    public void RewardedAds()
    {
        // AdFor must be "Play" so AdsManager's result handler calls back into this screen rather
        // than the menu.
        GameManager.AdFor = "Play";
        AdsManager.Instance.ShowRewardedVideoAd();
        refillFuelPanel.SetActive(false);
    }


    public void GotCoin()
    {
        rewardedAdsPanel.SetActive(true);        
    }
    /// <summary>
    /// Confirming the reward refills the tank for free and restarts the countdown and drain, as
    /// RefillFuel does but without the coin cost.
    /// </summary>
    public void GotCoinContinue()
    {
        rewardedAdsPanel.SetActive(false);
        refillFuelPanel.SetActive(false);
        Time.timeScale = 1;
        PetrolFillImage.fillAmount = 1;
        PlayerPrefs.SetFloat("Petrol", 1);
        StartCoroutine("timerco");
        StartCoroutine("PetrolCo");
    }

    public void CheckConnection()
    {
        checkConnectionPanel.SetActive(true);
    }

    public void ConnectionFail()
    {
        // Closing the connection or skip notice reopens the refill panel so the player can choose
        // again.
        refillFuelPanel.SetActive(true);
        checkConnectionPanel.SetActive(false);
    }

    public void AdsSkip()
    {
        adsSkipPanel.SetActive(true);
    }
    public void OnBackAdsSkip()
    {
        refillFuelPanel.SetActive(true);
        adsSkipPanel.SetActive(false);
    }

    //---cmaera change---
    public void ChangeCamera()
    {
        RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));

        // Starting at 0, clicks one and two call ChangeCamera; click three also sets height 20 and
        // resets the count to -1; click four brings it to 0, which only sets height 4.
        cameracount++;

        if(cameracount == 0)
        {
            camera.height = 4f;
        }
        else if (cameracount == 1)
        {
            camera.ChangeCamera();

        }
        else if (cameracount == 2)
        {
            camera.ChangeCamera();
        }
        else if (cameracount == 3)
        {
            cameracount = -1;
            camera.ChangeCamera();
            camera.height = 20;
        }
    }

    //-------Change control ---

    public void ChangeControl()
    {
        // Flips steering-wheel mode and swaps the button sprite, while accelerometer steering
        // stays off in both cases.
        if (RCC_Settings.Instance.useSteeringWheelForSteering == true)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ChangeControlBtn.image.sprite = Steering;
        }

        else if (RCC_Settings.Instance.useSteeringWheelForSteering == false)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            ChangeControlBtn.image.sprite = Arrows;
        }
        else
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ChangeControlBtn.image.sprite = Steering;
        }
    }


    public void OnClickPause() {
        PausePanel.SetActive(true);
        GameOverPanel.SetActive(false);
        GameCompletepanel.SetActive(false);
        // A near-zero time scale nearly freezes play while the panel is up, and OnResume restores
        // 1.
        Time.timeScale = 0.0001f;
    }
    public void OnResume()
    {
        PausePanel.SetActive(false);
        PlayPanel.SetActive(true);
        
        Time.timeScale = 1f;
    }

    public void GameOver()
    {
        
        GameOverPanel.SetActive(true);
        PausePanel.SetActive(false);
        // The interstitial is requested as the game-over panel opens; AdsManager falls back to
        // Unity Ads when no AdMob ad is loaded.
        AdsManager.Instance.ShowInterstitial();
        Time.timeScale = 0.0001f;
    }

    public void OnGameComplete()
    {

        StopCoroutine("timerco");
        GameCompletepanel.SetActive(true);
        PlayPanel.SetActive(false);
        AdsManager.Instance.ShowUnityAd();
        // Coins depend on seconds left: 10 or fewer pays 10, 11 to 15 pays 15, and more pays 20,
        // so finishing with 120 left adds 20 to TotalCoins; LevelCoins keeps the last award.
        if (timervalue <= 10)
        {
            PlayerPrefs.SetInt("LevelCoins", 10);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + PlayerPrefs.GetInt("LevelCoins"));
        }
        else if (timervalue <= 15)
        {
            PlayerPrefs.SetInt("LevelCoins", 15);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + PlayerPrefs.GetInt("LevelCoins"));
        }
        else
        {
            PlayerPrefs.SetInt("LevelCoins", 20);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + PlayerPrefs.GetInt("LevelCoins"));
        }

        // The last level has no Next button.
        if (GameManager.CurrentLevel==Level_Controller.NUMBER_OF_LEVELS)
        {
            NextButton.SetActive(false);
        }
    
        // Unlocking happens only when the highest unlocked level is finished, so replays add
        // nothing and the count never passes NUMBER_OF_LEVELS.
        if (GameManager.CurrentLevel == PlayerPrefs.GetInt("LevelUnlocked")&& GameManager.CurrentLevel!=Level_Controller.NUMBER_OF_LEVELS)
        {
            PlayerPrefs.SetInt("LevelUnlocked",PlayerPrefs.GetInt("LevelUnlocked")+1);
        }


    }

    public void OnHomeClick() {

        SceneManager.LoadScene("Main");
    }

    public void OnRestartClick() {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Resets speed so the reloaded level does not inherit the near-zero scale left by pause or
        // game over.
        Time.timeScale = 1;
    }


    public void OnNextlevel()
    {
        // Reloading the same scene lets Level_Controller read the incremented CurrentLevel and
        // activate the next level.
        GameManager.CurrentLevel++;

        SceneManager.LoadScene( SceneManager.GetActiveScene().buildIndex);



    }


    IEnumerator timerco()
    {

        // When the count reaches zero, the loop exits and GameOver shows the panel and an
        // interstitial.
        while(timervalue>0)
        {
            yield return new WaitForSeconds(1);
            timervalue--;
            timertext.text = timervalue.ToString();
        }
        
        GameOver();
        
    }


    //-----rate us----
    public void rateUs()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.tractor.cargo");
    }

}
