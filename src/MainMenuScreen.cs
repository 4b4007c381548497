/*
 * Runs the main menu. On Start it converts its button rects from screen fractions to square pixel
 * rects, then hands the social ones to the Facebook component on the SOCIAL object together with a
 * share text holding the saved high score. OnGUI draws the play button while no enabled HelpUs
 * sits on the main camera; when the button is pressed, it plays a sound and loads the game scene
 * after a short delay, showing a full-screen loading message while the level loads. Escape quits,
 * except on certain run counts, where it enables HelpUs instead.
 */
using UnityEngine;

// Script for main menu. Includes funcionality for 
// - play pressed
public class MainMenuScreen : AdvBehaviour {

    public Texture2D playButton;
    public Texture2D playButtonPressed;
    public Rect playButtonRect;

    // SOCIAL
    public Rect facebookButtonRect;
    public Rect twitterButtonRect;

    public AudioClip buttonPressSound;

    Rect mMainMenuRect = new Rect(5, 5, 390, 520);
    public Texture mLoadingTexture;
    GUIStyle mLoadStyle = new GUIStyle();

    // Use this for initialization
    void Start()
    {
        // The inspector value is a fraction of the screen; e.g. (0.4, 0.6, 0.2, 0.15) on 1920x1080
        // becomes (768, 648, 384, 162), and the width is then set to 162 to make it square.
        playButtonRect = Game.RelativeToScreen(playButtonRect);
        // Correct aspect ratio
        playButtonRect.width = playButtonRect.height;

        Facebook fb = GameObject.Find("SOCIAL").GetComponent<Facebook>();
        facebookButtonRect = Game.RelativeToScreen(facebookButtonRect);
        facebookButtonRect.width = facebookButtonRect.height;

        twitterButtonRect = Game.RelativeToScreen(twitterButtonRect);
        twitterButtonRect.width = twitterButtonRect.height;

        fb.facebookRect = facebookButtonRect;
        fb.twitterRect = twitterButtonRect;

        // Screen views are tracked only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            GoogleAnalytics.instance.TrackScreen("home");
        }

        // GetInt returns 0 when no high score has been saved yet.
        int score = PlayerPrefs.GetInt("highestScore");
        fb.twitterText = string.Format("My Flappy Thunderbolt highscore is {0}! Try to beat me! {1}", score, "https://play.google.com/store/apps/details?id=com.evlara.flappythunderbolt");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            int timesRun = PlayerPrefs.GetInt("appTimesRun");
            // Matches the 5th and 15th runs and every multiple of 25, e.g. 25, 50, 75; the > 0
            // test keeps a count of 0 from matching the modulo.
            if (timesRun == 5 || timesRun == 15 || (timesRun > 0  && timesRun % 25 == 0))
            {
                // Without a HelpUs component the app quits as on other runs; with one, enabling it
                // takes the place of quitting.
                HelpUs h = GameObject.Find("Main Camera").GetComponent<HelpUs>();
                if (h == null)
                {
                    Application.Quit();
                }
                else
                {
                    h.enabled = true;
                }
            }
            else
            {
                Application.Quit();
            }
        }

        if (Input.GetKeyDown(KeyCode.Delete))
        {
            // Wipes every saved key, including the run count and the high score.
            PlayerPrefs.DeleteAll();
            Debug.Log("PLAYERPREFS DELETED");
        }
    }

    void OnGUI()
    {
        HelpUs help = GameObject.Find("Main Camera").GetComponent<HelpUs>();

        if (!Application.isLoadingLevel)
        {
            // The play button is not drawn while HelpUs is enabled, so it can't be pressed beneath
            // that screen.
            if (help == null || !help.enabled)
            {
                GUI.DrawTexture(playButtonRect, playButton);
                if (GUI.Button(playButtonRect, string.Empty, new GUIStyle()))
                {
                    // The pressed texture replaces the normal one and is drawn on every later GUI
                    // pass until the scene changes.
                    playButton = playButtonPressed;
                    // Play sound & go to scene
                    Singleton<AudioManager>.Instance.Play(buttonPressSound, 1.0f);
                    // The 0.2 s delay gives the button sound time to play before the scene load
                    // begins.
                    AdvInvoke(() => { Application.LoadLevel("GameScene"); }, 0.2f);
                }
            }
        }

        if (Application.isLoadingLevel)
        {
            // While loading, the style is set on each pass, then the loading texture and the
            // message cover the whole screen.
            mLoadStyle.normal.textColor = Color.white;
            mLoadStyle.alignment = TextAnchor.MiddleCenter;
            mLoadStyle.fontSize = 50;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mLoadingTexture, ScaleMode.StretchToFill);
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Loading, please wait...", mLoadStyle);
        }
    }
}
