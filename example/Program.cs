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
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Engine.AddScene("Boot", MakeBoot);
        Engine.AddScene("Main", MakeMain);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Click(argument);
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(double.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "ad":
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
            default:
                Console.WriteLine("Commands: click NAME, wait SECONDS, ad finished|skipped|failed, show, prefs");
                break;
        }
    }

    static void Click(string name)
    {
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
    }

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

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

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
            int level = i + 1;
            ui.ButtonArray[i] = MakeButton(ui.LevelSelectionPanel, "Level" + level, () => ui.OnLevelSelected(level));
            ui.ButtonArray[i].interactable = false;
            Make("LockedImage", ui.ButtonArray[i].gameObject).AddComponent<Image>();
        }
        MakeButton(ui.rewardedAdsPanel, "GotCoinContinue", ui.GotCoinContinue);
        MakeButton(ui.checkConnectionPanel, "ConnectionFail", ui.ConnectionFail);
        MakeButton(ui.adsSkipPanel, "OnBackAdsSkip", ui.OnBackAdsSkip);
    }
}
