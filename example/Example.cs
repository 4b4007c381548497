using System;
using System.Globalization;
using com.unity3d.player;
using UnityEngine;
using Object = UnityEngine.Object;

// Plays Unity's part: lays out the scenes' objects with their inspector values (blank placeholder
// art) and runs frames on the commands typed to it, one a line.
public static class Example
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
        Engine.Quit();
    }

    // [SCENE] [--android [PACKAGE,...]]: loads the scene and runs its first frame
    public static void Start(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int android = Array.IndexOf(args, "--android");
        Application.platform = android < 0 ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android;
        PackageList installed = UnityPlayer.currentActivity.packageManager.installed;
        installed.Clear();
        if (android >= 0 && android + 1 < args.Length)
        {
            foreach (string package in args[android + 1].Split(','))
            {
                installed.Add(new PackageInfo { packageName = package });
            }
        }

        Engine.levels = new string[] { "MainMenuScene", "GameScene", "ReviveScene" };
        Engine.layout = Layout;
        Engine.Build(Assets);
        Engine.Load(args.Length > 0 && android != 0 ? args[0] : "MainMenuScene");
        Engine.Frame();
    }

    // Runs one command and at least one frame
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                Engine.Press(KeyCode.Space);
                break;
            case "key":
                Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "click":
                Engine.Click(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                break;
            case "wait":
                frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Time.deltaTime));
                break;
            case "hit":
                GameObject plane = GameObject.Find("Plane");
                if (plane)
                {
                    plane.SendMessage("OnCollisionEnter2D", new Collision2D());
                }
                break;
            case "pass":
                ScoreWall wall = (ScoreWall)Object.FindObjectOfType(typeof(ScoreWall));
                if (wall)
                {
                    wall.gameObject.SendMessage("OnTriggerEnter2D", null);
                }
                break;
            case "look":
                Look();
                break;
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    // What the last frame drew, then the scene's objects
    static void Look()
    {
        foreach (string drawn in Engine.drawn)
        {
            Console.WriteLine(drawn);
        }
        foreach (GUIText text in Object.FindSceneObjectsOfType(typeof(GUIText)))
        {
            Console.WriteLine("text " + text.name + ": " + text.text);
        }
        foreach (GameObject go in Engine.objects)
        {
            Console.WriteLine("object " + go.name + " " + go.transform.position);
        }
    }

    static Texture2D Texture(string name)
    {
        return new Texture2D { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name, length = 0.5f };
    }

    static GameObject Child(GameObject parent, string name, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(0f, y, 0f);
        return child;
    }

    static void Assets()
    {
        Resources.Add("facebook_logo", Texture("facebook_logo"));
        Resources.Add("twitter_logo", Texture("twitter_logo"));
        Resources.Add("rate_star", Texture("rate_star"));
        Resources.Add("AdMobPlugin", new GameObject("AdMobPlugin", typeof(AdMobPlugin)));
        Resources.Add("Stone", new GameObject("Stone"));
        Resources.Add("Explosion", new GameObject("Explosion"));

        GameObject wall = new GameObject("FullWall");
        Child(wall, "UpperWall", 8f);
        Child(wall, "LowerWall", -2f);
        ((ScoreWall)Child(wall, "ScoreTrigger", 3f).AddComponent(typeof(ScoreWall))).dingClip = Clip("ding");
        Resources.Add("FullWall", wall);
    }

    // The share buttons, their rects as screen fractions, each (dx, dy) from the one before
    static Facebook Share(GameObject go, float x, float y, float dx, float dy)
    {
        Facebook share = (Facebook)go.AddComponent(typeof(Facebook));
        share.facebookPageID = "example";
        share.googlePlayPageID = "com.example.flappythunderbolt";
        share.facebookRect = new Rect(x, y, 0.1f, 0.15f);
        share.twitterRect = new Rect(x + dx, y + dy, 0.1f, 0.15f);
        share.rateRect = new Rect(x + 2f * dx, y + 2f * dy, 0.1f, 0.15f);
        share.normalizedCoords = true;
        share.showRate = true;
        share.enabled = false;
        return share;
    }

    static void Layout(string scene)
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        if (scene == "MainMenuScene")
        {
            MainMenuScreen menu = (MainMenuScreen)camera.AddComponent(typeof(MainMenuScreen));
            menu.playButton = Texture("play_button");
            menu.playButtonPressed = Texture("play_button_pressed");
            menu.playButtonRect = new Rect(0.4f, 0.35f, 0.2f, 0.3f);
            menu.facebookButtonRect = new Rect(0.02f, 0.8f, 0.1f, 0.15f);
            menu.twitterButtonRect = new Rect(0.13f, 0.8f, 0.1f, 0.15f);
            menu.buttonPressSound = Clip("button_press");
            menu.mLoadingTexture = Texture("loading");

            HelpUs help = (HelpUs)camera.AddComponent(typeof(HelpUs));
            help.windowBackground = Texture("window");
            help.social = Share(camera, 0.2f, 0.58f, 0.13f, 0f);
            help.enabled = false;

            new GameObject("SOCIAL", typeof(Facebook)).GetComponent<Facebook>().facebookPageID = "example";

            GameObject analytics = new GameObject("GoogleAnalytics", typeof(GoogleAnalytics), typeof(AppRunTracker));
            GoogleAnalytics ga = analytics.GetComponent<GoogleAnalytics>();
            ga.propertyID = "UA-00000000-1";
            ga.appName = "Game";
            ga.appVersion = "1.0";
        }
        else if (scene == "GameScene")
        {
            Main main = (Main)camera.AddComponent(typeof(Main));
            main.window = Texture("window");
            main.back = Texture("back");
            main.restart = Texture("restart");
            ((WorldGenerator)camera.AddComponent(typeof(WorldGenerator))).stonePrefab = Resources.Load("Stone") as GameObject;

            GameObject go = new GameObject("Plane", typeof(Rigidbody2D), typeof(Plane));
            go.transform.position = new Vector3(-4f, 0f, 0f);
            Plane plane = go.GetComponent<Plane>();
            plane.explosionEffect = Resources.Load("Explosion") as GameObject;
            plane.explosionSound = Clip("explosion");
            plane.engineSound = Clip("engine");
            plane.engineSoundHill = Clip("climb");
            plane.music = Clip("music");
            plane.tapIcon = Texture("tap");

            new GameObject("Score", typeof(GUIText));
            Share(new GameObject("GAMEOVERSOCIAL"), 0.62f, 0.3f, 0f, 0.17f);
            new GameObject("ADS");
        }
        else
        {
            ReviveUI revive = (ReviveUI)camera.AddComponent(typeof(ReviveUI));
            revive.window = Texture("window");
            revive.diamond = Texture("diamond");
            revive.diamondPlus = Texture("diamond_plus");
            revive.revive = Texture("revive");
        }
    }
}
