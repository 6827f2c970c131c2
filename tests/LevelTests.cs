/*
 * Plays levels of the Play scene through scripted commands and checks UI panels, saved
 * preferences, time scale and logged ad messages. StartLevel unlocks a level, clicks through the
 * menu to it and caches the Play_UI found afterwards, so the other helpers need StartLevel to have
 * run first. EmptyTank drains the fuel until the refill panel opens, and both refill tests build
 * on it. TimerCountsOneASecond then confirms the countdown runs at full speed again, and Count
 * tallies regex matches in the captured log.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Cached by StartLevel; after a restart or level change it still points at the old instance,
    /// which is why later steps call Find again.
    /// </summary>
    Play_UI ui;

    void StartLevel(int level)
    {
        // Saving LevelUnlocked first makes the chosen level's button clickable; the 0.1-second
        // waits let Main load before clicking and Play load before Find.
        PlayerPrefs.SetInt("LevelUnlocked", level);
        Do("wait 0.1", "click OnplayClick", "click Level" + level, "wait 0.1");
        ui = Find<Play_UI>();
    }

    void EmptyTank()
    {
        // Starting at 0.2 of a tank, 25 seconds leaves 0.1, so fuel drains 0.1 per 25 seconds and
        // runs out after 50.
        PlayerPrefs.SetFloat("Petrol", 0.2f);
        StartLevel(1);
        Do("wait 25");
        Assert.Equal(0.1f, ui.PetrolFillImage.fillAmount, 0.001f);
        // The refill panel stays hidden while any fuel remains and opens at zero, with time slowed
        // to 0.00001 rather than stopped.
        Assert.False(ui.refillFuelPanel.activeSelf);
        Do("wait 25");
        Assert.True(ui.refillFuelPanel.activeSelf);
        Assert.Equal(0f, ui.PetrolFillImage.fillAmount);
        Assert.Equal(0.00001f, Time.timeScale);
    }

    void TimerCountsOneASecond()
    {
        // After EmptyTank the timer reads about 150, so ten seconds of waiting must bring it to
        // 140, showing time runs at full speed again.
        int left = int.Parse(ui.timertext.text);
        Do("wait 10");
        Assert.Equal((left - 10).ToString(), ui.timertext.text);
    }

    int Count(string text)
    {
        // text is a regular expression, so special characters in it are not matched literally.
        return Regex.Matches(log.ToString(), text).Count;
    }

    [Fact]
    public void ChoosingALevelShowsItOnlyAndPutsTheTrainOnItsSpawnPoint()
    {
        StartLevel(3);
        Level_Controller levels = Find<Level_Controller>();
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        Assert.Equal(3, GameManager.CurrentLevel);
        // Levels and player_positions are zero-based, so level 3 is index 2.
        Assert.True(levels.Levels[2].activeSelf);
        Assert.False(levels.Levels[0].activeSelf || levels.Levels[1].activeSelf || levels.Levels[3].activeSelf);
        Assert.Equal(levels.player_positions[2].position, levels.Train.position);
    }

    [Fact]
    public void TimerCountsDownFrom200ThenGameOver()
    {
        StartLevel(1);
        Assert.Equal("200", ui.timertext.text);
        // At one second left the game goes on; the game-over panel, one interstitial and a time
        // scale of 0.0001 come only when it reaches 0.
        Do("wait 199");
        Assert.Equal("1", ui.timertext.text);
        Assert.False(ui.GameOverPanel.activeSelf);
        Do("wait 1");
        Assert.Equal("0", ui.timertext.text);
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.Equal(1, Count("AdMob interstitial shown"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void RefillForCoins()
    {
        EmptyTank();
        // 20 coins are too few and 30 leave 5 after refilling, so a refill costs 25.
        PlayerPrefs.SetInt("TotalCoins", 20);
        Do("click RefillFuel");
        Assert.True(ui.notEnoughCoin.activeSelf);
        Do("click NotEnoughCoin");
        Assert.False(ui.notEnoughCoin.activeSelf);
        Assert.True(ui.refillFuelPanel.activeSelf);

        PlayerPrefs.SetInt("TotalCoins", 30);
        Do("click RefillFuel");
        Assert.Equal(5, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(ui.refillFuelPanel.activeSelf);
        Assert.Equal(1f, ui.PetrolFillImage.fillAmount);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Petrol"));
        Assert.Equal(1f, Time.timeScale);
        TimerCountsOneASecond();
    }

    [Fact]
    public void RefillByRewardedAd()
    {
        EmptyTank();
        // The ad command sets the outcome of the next rewarded ad; a failed or skipped ad opens
        // its own panel, whose button returns to the refill panel.
        Do("ad failed", "click RewardedAds");
        Assert.True(ui.checkConnectionPanel.activeSelf);
        Assert.False(ui.refillFuelPanel.activeSelf);
        Do("click ConnectionFail");
        Assert.True(ui.refillFuelPanel.activeSelf);
        Assert.False(ui.checkConnectionPanel.activeSelf);

        Do("ad skipped", "click RewardedAds");
        Assert.True(ui.adsSkipPanel.activeSelf);
        Do("click OnBackAdsSkip");
        Assert.True(ui.refillFuelPanel.activeSelf);
        Assert.False(ui.adsSkipPanel.activeSelf);

        Do("ad finished", "click RewardedAds");
        Assert.True(ui.rewardedAdsPanel.activeSelf);
        Do("click GotCoinContinue");
        Assert.False(ui.rewardedAdsPanel.activeSelf || ui.refillFuelPanel.activeSelf);
        Assert.Equal(1f, ui.PetrolFillImage.fillAmount);
        Assert.Equal(1f, Time.timeScale);
        // A total of 100 shows this ad pays in fuel only, unlike the 75 coins the menu's rewarded
        // ad adds.
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        TimerCountsOneASecond();
        // The log must not report that the ad couldn't be started.
        Assert.Equal(0, Count("couldn't be started"));
    }

    [Fact]
    public void CameraCyclesThroughHeightsAndModes()
    {
        StartLevel(1);
        RCC_Camera camera = Find<RCC_Camera>();
        // Clicks cycle: mode 1, then two clicks later mode 0 at height 20, then mode 0 at height
        // 4, then mode 1 again.
        Do("click ChangeCamera");
        Assert.Equal(1, camera.cameraMode);
        Do("click ChangeCamera", "click ChangeCamera");
        Assert.Equal(0, camera.cameraMode);
        Assert.Equal(20f, camera.height);
        Do("click ChangeCamera");
        Assert.Equal(0, camera.cameraMode);
        Assert.Equal(4f, camera.height);
        Do("click ChangeCamera");
        Assert.Equal(1, camera.cameraMode);
    }

    [Fact]
    public void ControlChangesBetweenWheelAndArrows()
    {
        StartLevel(1);
        // The starting control is read, not assumed, so the checks hold either way; the button
        // sprite shows the control a click switches to.
        bool wheel = RCC_Settings.Instance.useSteeringWheelForSteering;
        Assert.Equal(wheel ? ui.Arrows : ui.Steering, ui.ChangeControlBtn.image.sprite);
        Do("click ChangeControl");
        Assert.Equal(!wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(wheel ? ui.Steering : ui.Arrows, ui.ChangeControlBtn.image.sprite);
        Do("click ChangeControl");
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        // Two toggles never turn accelerometer steering on.
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
    }

    [Fact]
    public void PauseAndResume()
    {
        StartLevel(2);
        // Play_UI's pause sets time scale 0.0001 while InGameUI's pause sets exactly 0; each
        // resume restores 1.
        Do("click OnClickPause");
        Assert.True(ui.PausePanel.activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
        Do("click OnResume");
        Assert.False(ui.PausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        InGameUI inGame = Find<InGameUI>();
        Do("click OnPauseClick");
        Assert.True(inGame.PauseCanvas.activeSelf);
        Assert.False(inGame.InGameCanvas.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Do("click OnResumeClick");
        Assert.False(inGame.PauseCanvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Restart gives a fresh Play_UI on level 2 (index 1) with time at 1; exiting returns to
        // Main, also unfrozen.
        Do("click OnPauseClick", "click Restart", "wait 0.1");
        Assert.NotSame(ui, Find<Play_UI>());
        Assert.True(Find<Level_Controller>().Levels[1].activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Do("click OnPauseClick", "click ExitClick", "wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SoundToggleIsSaved()
    {
        StartLevel(1);
        SoundHandler sound = Find<SoundHandler>();
        // The muted state survives a restart, so the new SoundHandler starts on the off sprite.
        Assert.Equal(sound.sound_on, sound.image_sprite.sprite);
        Do("click on_click_change_sound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(sound.sound_off, sound.image_sprite.sprite);
        Do("click OnClickPause", "click OnRestartClick", "wait 0.1");
        sound = Find<SoundHandler>();
        Assert.Equal(sound.sound_off, sound.image_sprite.sprite);
        Do("click on_click_change_sound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("store_sound"));
    }

    [Fact]
    public void DestinationPointOpensItsPanelAndSetsItsFlag()
    {
        StartLevel(4);
        // Completing level 4 sets only the next level's flag, Level5, and leaves Level2 at 0.
        Do("enter Destination");
        Assert.True(ui.GameCompletepanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level5"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
    }

    [Fact]
    public void CompletionAwardsCoinsByTimeLeftAndUnlocksFromTheHighestOnly()
    {
        StartLevel(1);
        // A second entry 2.9 seconds later doesn't count again; the result lands 3 seconds after
        // the first entry, adding 20 coins to the 100 start with nearly all 200 seconds left.
        Do("enter Destination", "wait 2.9", "enter Destination");
        Assert.True(ui.PlayPanel.activeSelf);
        Do("wait 0.1");
        Assert.False(ui.PlayPanel.activeSelf);
        Assert.Equal(120, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked"));

        // Waiting longer adds nothing, so the award is paid once.
        Do("wait 10");
        Assert.Equal(120, PlayerPrefs.GetInt("TotalCoins"));
        // Replaying level 1 with about 16 seconds left adds 15 coins but keeps LevelUnlocked at 2,
        // since only the highest unlocked level unlocks the next.
        Do("click OnRestartClick", "wait 184", "enter Destination", "wait 3");
        Assert.Equal(1, GameManager.CurrentLevel);
        Assert.Equal(135, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked"));

        // About 200 seconds of level 1 used roughly 0.8 of the tank at 0.1 per 25 seconds, so it
        // is refilled before the 190-second drive.
        PlayerPrefs.SetFloat("Petrol", 1);
        // With about 10 seconds left level 2 adds 10 coins and raises LevelUnlocked to 3.
        Do("click OnNextlevel", "wait 190", "enter Destination", "wait 3");
        Assert.True(Find<Level_Controller>().Levels[1].activeSelf);
        Assert.Equal(145, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.True(Find<Play_UI>().NextButton.activeSelf);

        // Completing level 11 hides the Next button and doesn't raise LevelUnlocked past 11.
        PlayerPrefs.SetInt("LevelUnlocked", 11);
        Do("click OnHomeClick", "wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Do("click OnplayClick", "click Level11", "wait 0.1", "enter Destination", "wait 3");
        Assert.False(Find<Play_UI>().NextButton.activeSelf);
        Assert.Equal(11, PlayerPrefs.GetInt("LevelUnlocked"));
    }

    [Fact]
    public void HittingTheGameEndObstacleEndsTheGameAfterThreeSecondsOnce()
    {
        StartLevel(1);
        // The three-second delay starts at the first hit; a second hit a second later neither
        // restarts nor repeats it, so game over comes at 3 seconds with one interstitial even
        // after 5 more.
        Do("hit GameEnd", "wait 1", "hit GameEnd", "wait 1.9");
        Assert.False(ui.GameOverPanel.activeSelf);
        Do("wait 0.1", "wait 5");
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.Equal(1, Count("AdMob interstitial shown"));
    }
}
