/*
 * Drives the Main menu after boot and checks saved preferences, panels, sound and coin totals.
 * Each test first waits 0.1 seconds so boot can hand over to Main before clicks or Find.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void BootSeedsDefaultsKeepsSavedValuesAndOpensMain()
    {
        // A value saved before boot is kept, while missing keys get defaults: Petrol 1, Env Day,
        // Level10 0.
        PlayerPrefs.SetInt("LevelUnlocked", 4);
        Do("wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Petrol"));
        Assert.Equal("Day", PlayerPrefs.GetString("Env"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level10"));
        Assert.True(Find<GameManager>() && Find<AdsManager>());
        // Each call to Sound() flips the state it returns, and the last state is saved under
        // Sound.
        Assert.Equal("On", GameManager.Instance.Sound());
        Assert.Equal("Off", GameManager.Instance.Sound());
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));

        // With the manager destroyed and prefs cleared, reading Instance yields a live manager
        // whose start-up seeds Petrol again.
        UnityEngine.Object.DestroyImmediate(Find<GameManager>().gameObject);
        PlayerPrefs.saved.Clear();
        GameManager made = GameManager.Instance;
        Do("wait 0.1");
        Assert.True(made);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Petrol"));
    }

    [Fact]
    public void StartingCoinsAreGrantedOnce()
    {
        Do("wait 0.1");
        Assert.Equal("100", Find<MainUI>().totalCoins.text);
        // Reloading Main with 40 saved shows 40, so the 100 starting coins are not granted again.
        PlayerPrefs.SetInt("TotalCoins", 40);
        SceneManager.LoadScene("Main");
        Do("wait 0.1");
        Assert.Equal("40", Find<MainUI>().totalCoins.text);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsOnly()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 2);
        Do("wait 0.1", "click OnplayClick");
        MainUI ui = Find<MainUI>();
        Assert.False(ui.MainPanel.activeSelf);
        // ButtonArray is zero-based: with LevelUnlocked 2, index 1 (level 2) is open and index 2
        // (level 3) stays locked, so clicking Level3 only logs that it isn't interactable.
        Assert.True(ui.ButtonArray[1].interactable);
        Assert.False(ui.ButtonArray[1].transform.Find("LockedImage").gameObject.activeSelf);
        Assert.True(ui.ButtonArray[2].transform.Find("LockedImage").gameObject.activeSelf);
        Do("click Level3");
        Assert.Contains("Level3 is not interactable", log.ToString());
        Do("click back");
        Assert.True(ui.MainPanel.activeSelf);
        Assert.False(ui.LevelSelectionPanel.activeSelf);
    }

    [Fact]
    public void SoundOffAndOn()
    {
        Do("wait 0.1", "click SoundOn");
        Assert.True(AudioListener.pause);
        Assert.True(Find<MainUI>().SoundOff.activeSelf);
        Assert.False(Find<MainUI>().SoundOn.activeSelf);
        Do("click SoundOff");
        Assert.False(AudioListener.pause);
        Assert.True(Find<MainUI>().SoundOn.activeSelf);
    }

    [Fact]
    public void RewardedAdFinishedSkippedAndFailed()
    {
        // With no outcome set the ad finishes and adds 75 coins to the 100 start; skipped and
        // failed ads open their panels and add nothing, leaving 175.
        Do("wait 0.1", "click RewardedAds");
        MainUI ui = Find<MainUI>();
        Assert.True(ui.rewardedAdsPanel.activeSelf);
        Do("click GotCoinContinue");
        Assert.Equal("175", ui.totalCoins.text);
        Assert.False(ui.rewardedAdsPanel.activeSelf);

        Do("ad skipped", "click RewardedAds");
        Assert.True(ui.adsSkipPanel.activeSelf);
        Do("click OnBackAdsSkip");
        Assert.False(ui.adsSkipPanel.activeSelf);

        Do("ad failed", "click RewardedAds");
        Assert.True(ui.checkConnectionPanel.activeSelf);
        Do("click ConnectionFail");
        Assert.False(ui.checkConnectionPanel.activeSelf);
        Assert.Equal(175, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void RateUsAndExit()
    {
        // Rate us is checked through the store link written to the log and exit through
        // Engine.quit.
        Do("wait 0.1", "click rateUs", "click exit");
        Assert.Contains("Open URL: http://play.google.com/store/apps/details?id=com.example.tractor.cargo", log.ToString());
        Assert.True(Engine.quit);
    }
}
