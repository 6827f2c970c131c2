// The example does the engine's part: it makes the objects each scene would hold, loads the boot
// scene and turns typed commands into clicks, time passing and what the viewer does at an ad.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Start must run before the loop so that the Boot scene exists before the first command; the
    /// loop ends when input runs out or once Engine.quit is set, which the stub Application.Quit
    /// does.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// The order of registration fixes the build indices: Boot is 0, Main is 1 and Play is 2, and
    /// LoadScene(0) relies on that. LoadScene only queues the load, so this Frame is what makes
    /// Boot. The load runs at the end of the frame, and Boot's behaviours get Awake there. Their
    /// Start waits for the next frame, which the first click or wait supplies.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.AddScene("Boot", MakeBoot);
        Engine.AddScene("Main", MakeMain);
        Engine.AddScene("Play", MakePlay);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps any spaces in the argument, so "a b c" gives the
        // command "a" and the argument "b c". An empty line gives the command "" and falls through
        // to the help text.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Click(argument);
                // The frame after a click lets behaviours activated by it run Start and lets
                // waiting coroutines advance. Enter and hit run no frame, so those effects wait
                // for the next click or wait.
                Engine.Frame();
                break;
            case "wait":
                // The invariant culture parses "0.5" the same in every locale. Run rounds to whole
                // frames of 1/64 s, so "wait 1" runs 64 frames and "wait 0.005" runs none.
                Engine.Run(double.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "ad":
                // Case is ignored, so "ad skipped" selects ShowResult.Skipped. The stub
                // Advertisement reads this value only when a rewarded ad is shown, so it affects
                // only the ads shown afterwards.
                Advertisement.outcome = (ShowResult)Enum.Parse(typeof(ShowResult), argument, true);
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.saved)
                {
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            case "enter":
            case "hit":
                // The train is found by name alone, but the other object must be active. Every
                // level holds a Destination and a GameEnd, so the first one under an active level
                // is chosen and those of hidden levels are skipped.
                GameObject train = Engine.objects.Find(o => o.name == "Train");
                GameObject other = Engine.objects.Find(o => o.name == argument && o.activeInHierarchy);
                if (train == null || other == null)
                {
                    Console.WriteLine("No Train or no active " + argument);
                }
                else if (words[0] == "enter")
                {
                    Engine.Trigger(train, other);
                }
                else
                {
                    Engine.Collide(train, other);
                }
                break;
            default:
                Console.WriteLine("Commands: click NAME, wait SECONDS, ad finished|skipped|failed, show, prefs, enter NAME, hit NAME");
                break;
        }
    }

    static void Click(string name)
    {
        // Several panels hold buttons with the same name, such as OnHomeClick under the pause,
        // game-over and complete panels. Requiring activeInHierarchy picks the one on a visible
        // panel, and where more than one is visible the one made first wins.
        GameObject target = Engine.objects.Find(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null);
        if (target == null)
        {
            Console.WriteLine("No button " + name + " on screen");
        }
        else if (!target.GetComponent<Button>().interactable)
        {
            Console.WriteLine(name + " is not interactable");
        }
        else
        {
            target.GetComponent<Button>().onClick();
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale
            + ", audio pause " + AudioListener.pause + " volume " + AudioListener.volume);
        // Objects print in creation order, and only those active in the hierarchy, so hidden
        // panels and their children are left out. An Image prints its sprite's name, which for
        // sprites from Blank is the name given there.
        foreach (GameObject o in Engine.objects)
        {
            if (o.activeInHierarchy)
            {
                Text text = o.GetComponent<Text>();
                Image image = o.GetComponent<Image>();
                Console.WriteLine(o.name + (text != null ? ": " + text.text : "")
                    + (image != null ? " [" + (image.sprite != null ? image.sprite.name : "no sprite") + ", fill " + image.fillAmount + "]" : ""));
            }
        }
        // An RCC_Camera is made only by MakePlay, so in Boot and Main nothing is printed here.
        RCC_Camera camera = (RCC_Camera)UnityEngine.Object.FindObjectOfType(typeof(RCC_Camera));
        if (camera != null)
        {
            Console.WriteLine("camera mode " + camera.cameraMode + ", height " + camera.height);
        }
    }

    /// <summary>
    /// An object made with active false hides its children too, since activeInHierarchy checks
    /// every parent. The WakeUp inside SetActive does nothing while a scene maker runs, so no Awake
    /// happens until the whole scene exists.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent == null ? null : parent.transform;
        o.SetActive(active);
        return o;
    }

    static Button MakeButton(GameObject parent, string name, Action click)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    /// <summary>
    /// The sprite carries only a name, so that Show can tell which of two sprites an Image holds.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>
    /// Fields set here are in place before any Awake, because Load calls WakeUp only after the
    /// scene maker returns.
    /// </summary>
    static void MakeBoot()
    {
        Make("GameManager", null).AddComponent<GameManager>();
        AdsManager ads = Make("AdsManager", null).AddComponent<AdsManager>();
        ads.Banner_Size = AdsManager.BannerSize.Simple;
        ads.Banner_Position = AdsManager.BannerAt.Bottom;
    }

    static void MakeMain()
    {
        GameObject canvas = Make("MainUI", null);
        canvas.AddComponent<AudioSource>();
        MainUI ui = canvas.AddComponent<MainUI>();
        ui.AudioSource = canvas;
        ui.MainPanel = Make("MainPanel", canvas);
        ui.LevelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        ui.LoadingPanel = Make("LoadingPanel", canvas, false);
        ui.checkConnectionPanel = Make("checkConnectionPanel", canvas, false);
        ui.adsSkipPanel = Make("adsSkipPanel", canvas, false);
        ui.rewardedAdsPanel = Make("rewardedAdsPanel", canvas, false);
        ui.totalCoins = Make("totalCoins", canvas).AddComponent<Text>();
        ui.SoundOn = MakeButton(ui.MainPanel, "SoundOn", ui.OnSound).gameObject;
        ui.SoundOff = MakeButton(ui.MainPanel, "SoundOff", ui.OffSound).gameObject;
        // Both sound buttons start hidden, so neither can be clicked until something activates it.
        ui.SoundOn.SetActive(false);
        ui.SoundOff.SetActive(false);
        MakeButton(ui.MainPanel, "OnplayClick", ui.OnplayClick);
        MakeButton(ui.MainPanel, "RewardedAds", ui.RewardedAds);
        MakeButton(ui.MainPanel, "rateUs", ui.rateUs);
        MakeButton(ui.MainPanel, "exit", ui.exit);
        MakeButton(ui.LevelSelectionPanel, "back", ui.back);
        ui.ButtonArray = new Button[11];
        for (int i = 0; i < 11; i++)
        {
            // level is copied on each pass because the for variable is shared by all passes.
            // Capturing i instead would make every button call OnLevelSelected(12), since i is 11
            // when the loop ends.
            int level = i + 1;
            ui.ButtonArray[i] = MakeButton(ui.LevelSelectionPanel, "Level" + level, () => ui.OnLevelSelected(level));
            // Every level button starts locked with a LockedImage child, so even Level1 cannot be
            // clicked until something sets interactable.
            ui.ButtonArray[i].interactable = false;
            Make("LockedImage", ui.ButtonArray[i].gameObject).AddComponent<Image>();
        }
        MakeButton(ui.rewardedAdsPanel, "GotCoinContinue", ui.GotCoinContinue);
        MakeButton(ui.checkConnectionPanel, "ConnectionFail", ui.ConnectionFail);
        MakeButton(ui.adsSkipPanel, "OnBackAdsSkip", ui.OnBackAdsSkip);
    }

    static void MakePlay()
    {
        GameObject canvas = Make("Play_UI", null);
        Play_UI ui = canvas.AddComponent<Play_UI>();
        ui.PlayPanel = Make("PlayPanel", canvas);
        ui.PausePanel = Make("PausePanel", canvas, false);
        ui.GameOverPanel = Make("GameOverPanel", canvas, false);
        ui.GameCompletepanel = Make("GameCompletepanel", canvas, false);
        ui.refillFuelPanel = Make("refillFuelPanel", canvas, false);
        ui.notEnoughCoin = Make("notEnoughCoin", canvas, false);
        ui.rewardedAdsPanel = Make("rewardedAdsPanel", canvas, false);
        ui.checkConnectionPanel = Make("checkConnectionPanel", canvas, false);
        ui.adsSkipPanel = Make("adsSkipPanel", canvas, false);
        ui.Arrows = Blank("Arrows");
        ui.Steering = Blank("Steering");
        ui.ChangeControlBtn = MakeButton(ui.PlayPanel, "ChangeControl", ui.ChangeControl);
        // The Image lets code reach this button's picture through Button.image, which reads the
        // Image on the same object.
        ui.ChangeControlBtn.gameObject.AddComponent<Image>();
        ui.PetrolFillImage = Make("PetrolFillImage", ui.PlayPanel).AddComponent<Image>();
        ui.totalCoins = Make("totalCoins", ui.PlayPanel).AddComponent<Text>();
        ui.timertext = Make("timertext", ui.PlayPanel).AddComponent<Text>();
        MakeButton(ui.PlayPanel, "OnClickPause", ui.OnClickPause);
        MakeButton(ui.PlayPanel, "ChangeCamera", ui.ChangeCamera);
        MakeButton(ui.PausePanel, "OnResume", ui.OnResume);
        foreach (GameObject panel in new[] { ui.PausePanel, ui.GameOverPanel, ui.GameCompletepanel })
        {
            MakeButton(panel, "OnHomeClick", ui.OnHomeClick);
            MakeButton(panel, "OnRestartClick", ui.OnRestartClick);
        }
        ui.NextButton = MakeButton(ui.GameCompletepanel, "OnNextlevel", ui.OnNextlevel).gameObject;
        MakeButton(ui.GameCompletepanel, "rateUs", ui.rateUs);
        MakeButton(ui.refillFuelPanel, "RefillFuel", ui.RefillFuel);
        MakeButton(ui.refillFuelPanel, "RewardedAds", ui.RewardedAds);
        MakeButton(ui.notEnoughCoin, "NotEnoughCoin", ui.NotEnoughCoin);
        MakeButton(ui.rewardedAdsPanel, "GotCoinContinue", ui.GotCoinContinue);
        MakeButton(ui.checkConnectionPanel, "ConnectionFail", ui.ConnectionFail);
        MakeButton(ui.adsSkipPanel, "OnBackAdsSkip", ui.OnBackAdsSkip);

        // The button is made with no handler because the SoundHandler it calls must first be added
        // to the same object; onClick is set to that handler's method afterwards.
        Button soundButton = MakeButton(ui.PlayPanel, "on_click_change_sound", null);
        SoundHandler sound = soundButton.gameObject.AddComponent<SoundHandler>();
        soundButton.onClick = sound.on_click_change_sound;
        sound.image_sprite = soundButton.gameObject.AddComponent<Image>();
        sound.sound_on = Blank("sound_on");
        sound.sound_off = Blank("sound_off");

        // The in-game and pause canvases are separate roots. PauseCanvas starts inactive, so
        // PauseHandler gets no Awake or Start, and its buttons cannot be clicked, until that
        // canvas is shown.
        GameObject inGameCanvas = Make("InGameCanvas", null);
        GameObject pauseCanvas = Make("PauseCanvas", null, false);
        InGameUI inGameUI = inGameCanvas.AddComponent<InGameUI>();
        inGameUI.InGameCanvas = inGameCanvas;
        inGameUI.PauseCanvas = pauseCanvas;
        PauseHandler pause = pauseCanvas.AddComponent<PauseHandler>();
        pause.InGameCanvas = inGameCanvas;
        pause.PauseCanvas = pauseCanvas;
        MakeButton(inGameCanvas, "OnPauseClick", inGameUI.OnPauseClick);
        MakeButton(pauseCanvas, "OnResumeClick", pause.OnResumeClick);
        MakeButton(pauseCanvas, "Restart", pause.Restart);
        MakeButton(pauseCanvas, "ExitClick", pause.ExitClick);

        GameObject train = Make("Train", null);
        // Enter and hit depend on the Collider: Trigger and Collide read each object's Collider
        // and deliver events only when both are enabled.
        train.tag = "Train";
        train.AddComponent<BoxCollider>();
        Player_Controller player = train.AddComponent<Player_Controller>();
        player.GameCompletepanel = ui.GameCompletepanel;
        player.GameOverPanel = ui.GameOverPanel;
        player.PausePanel = ui.PausePanel;
        player.PlayPanel = ui.PlayPanel;
        train.AddComponent<GameOver>();

        Level_Controller levels = Make("Level_Controller", null).AddComponent<Level_Controller>();
        levels.Train = train.transform;
        levels.Levels = new GameObject[11];
        levels.player_positions = new Transform[11];
        for (int i = 0; i < 11; i++)
        {
            // Levels start inactive along with their Destination and GameEnd children. Spawn
            // points stay active and sit 100 units apart along x, so SpawnPoint3 is at (300, 0,
            // 0).
            levels.Levels[i] = Make("Level" + (i + 1), levels.gameObject, false);
            levels.player_positions[i] = Make("SpawnPoint" + (i + 1), levels.gameObject).transform;
            levels.player_positions[i].position = new Vector3(100 * (i + 1), 0, 0);
            GameObject destination = Make("Destination", levels.Levels[i]);
            destination.tag = "Destination";
            destination.AddComponent<BoxCollider>();
            destination.AddComponent<DestinationPoint>().LevelCompletePanel = ui.GameCompletepanel;
            GameObject obstacle = Make("GameEnd", levels.Levels[i]);
            obstacle.tag = "GameEnd";
            obstacle.AddComponent<BoxCollider>();
        }
        Make("Camera", null).AddComponent<RCC_Camera>();
    }
}
