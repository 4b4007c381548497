using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The jobs as a player starts them (../shared/JOBS.md), on the example's layouts, then the rules
// they rest on. Clicks hit the example's rects on the 800 x 480 screen.
public class JobTests : Launch
{
    /// <summary>
    /// Each click lands inside the rect drawn for its button; for Play, (390, 240) falls in the
    /// play_button rect (320, 168, 144, 144) that J1 checks, whose x runs from 320 to 464 and y
    /// from 168 to 312.
    /// </summary>
    const string Play = "click 390 240";
    const string Facebook = "click 50 420";
    const string Twitter = "click 130 420";
    const string Rate = "click 530 340";
    const string Back = "click 230 290";
    const string Restart = "click 400 290";

    [Fact]
    public void J1_PlayShowsTheLoadingCoverThenLoadsTheGame()
    {
        string menu = Start("", "look");
        Assert.Contains("texture play_button (320, 168, 144, 144)", menu);
        Assert.Contains("texture facebook_logo", menu);
        Assert.Contains("texture twitter_logo", menu);

        // The pressed texture and the sound come at once, but the loading cover is still absent
        // after 0.02 s; 0.16 s later the label, the game's Plane and level 1 are all present.
        string pressed = Do(Play, "wait 0.02", "look");
        Assert.Contains("AudioSource.Play: button_press", pressed);
        Assert.Contains("texture play_button_pressed", pressed);
        Assert.DoesNotContain("Loading", pressed);

        string loading = Do("wait 0.16", "look");
        Assert.Contains("label \"Loading, please wait...\"", loading);
        Assert.Contains("object Plane", loading);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J2_EachLaunchCountsOnce()
    {
        // Going into the game and back to the menu with Escape, within one launch, leaves the
        // count at 1.
        Start("", Play, "wait 0.3", "key Escape", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("appTimesRun"));

        // Quitting and starting again without clearing the prefs makes the second launch count 2.
        Engine.Quit();
        Start("");
        Assert.Equal(2, PlayerPrefs.GetInt("appTimesRun"));
    }

    [Fact]
    public void J3_HelpUsPromptAsksThenShares()
    {
        // With 4 stored, this launch is the fifth, so Escape on the menu opens the prompt, tracked
        // as screen helpus, instead of quitting.
        PlayerPrefs.SetInt("appTimesRun", 4);
        string question = Start("", "key Escape", "look");
        Assert.Contains("cd=helpus", question);
        Assert.Contains("label \"Do you like this game?\"", question);
        Assert.DoesNotContain("play_button", question);
        Assert.DoesNotContain("Application.Quit", question);

        // (200, 260) answers yes and leads to the help screen with the rating star; there (300,
        // 380) is tracked as doneAlready, and after it Escape quits normally.
        string help = Do("click 200 260", "look");
        Assert.Contains("label \"Please, help us get known!\"", help);
        Assert.Contains("texture rate_star", help);

        Assert.Contains("ea=doneAlready", Do("click 300 380"));
        Assert.Contains("Application.Quit", Do("key Escape"));
    }

    [Theory]
    [InlineData("click 540 280", "")]
    [InlineData("click 200 260;click 520 380", "ea=maybeLater")]
    public void HelpUsClosesOnNotMuchAndMaybeLater(string clicks, string tracked)
    {
        PlayerPrefs.SetInt("appTimesRun", 4);
        Start("", "key Escape");
        // The clicks are given joined by ';'. An empty tracked string is contained in any output,
        // so the first case checks only that the click closes the prompt, while the second answers
        // yes and then picks maybe later.
        Assert.Contains(tracked, Do(clicks.Split(';')));

        // Once the prompt is closed, the menu is drawn again and a second Escape quits, so the
        // prompt does not reopen in the same launch.
        string closed = Do("wait 0.02", "look", "key Escape");
        Assert.Contains("texture play_button", closed);
        Assert.DoesNotContain("rate_star", closed);
        Assert.Contains("Application.Quit", closed);
    }

    [Theory]
    [InlineData(4, "", true)]
    [InlineData(14, "", true)]
    [InlineData(24, "", true)]
    [InlineData(5, "", false)]
    [InlineData(4, "key Delete", false)]
    public void HelpUsOpensOnLaunches5And15AndEvery25th(int stored, string before, bool opens)
    {
        // The launch itself raises the stored count, so 4, 14 and 24 become the 5th, 15th and 25th
        // launches, which open the prompt, while 5 becomes the 6th, which quits. Delete before
        // Escape wipes the count this launch wrote, so the prompt stays shut.
        PlayerPrefs.SetInt("appTimesRun", stored);
        string escape = Start("", before, "key Escape");
        Assert.Equal(opens, escape.Contains("cd=helpus"));
        Assert.Equal(!opens, escape.Contains("Application.Quit"));
    }

    [Fact]
    public void J4_DeleteWipesEveryPref()
    {
        PlayerPrefs.SetInt("highestScore", 9);
        PlayerPrefs.SetFloat(Main.MOVING_SCORE_AVERAGE_KEY, 3f);
        // The launch writes appTimesRun before Delete is pressed, so its absence afterwards shows
        // that Delete also removes keys written during the launch.
        Start("", "key Delete");
        Assert.False(PlayerPrefs.HasKey("highestScore"));
        Assert.False(PlayerPrefs.HasKey("appTimesRun"));
        Assert.False(PlayerPrefs.HasKey(Main.MOVING_SCORE_AVERAGE_KEY));
    }

    [Fact]
    public void J5_TapsStartGravityThenLift()
    {
        // Before the first tap the plane has no vertical speed and both loops play, the engine at
        // volume 0.2 and the music at 1.
        string start = Start("GameScene", "wait 0.2", "look");
        Assert.Contains("label \"Tap the screen to fly!\"", start);
        Assert.Contains("AudioSource.Play: engine, volume 0.2, loop", start);
        Assert.Contains("AudioSource.Play: music, volume 1, loop", start);
        Rigidbody2D body = GameObject.Find("Plane").rigidbody2D;
        Assert.Equal(0f, body.velocity.y);

        // The first tap only starts the fall: no climb sound plays, and 0.1 s later the plane is
        // moving down.
        string first = Do("tap", "wait 0.1", "look");
        Assert.DoesNotContain("Tap the screen", first);
        Assert.DoesNotContain("climb", first);
        Assert.True(body.velocity.y < 0f);

        Assert.Contains("AudioSource.Play: climb", Do("tap", "wait 0.02"));
        // After the second tap and one 0.02 s step, the expected speed is 0.2 + 478 × 0.02 = 9.76,
        // checked to three places.
        Assert.Equal(0.2f + (500f - 22f) * 0.02f, body.velocity.y, 3);
    }

    [Fact]
    public void TapAboveTheHeightLimitDoesNothing()
    {
        Start("GameScene", "tap");
        GameObject plane = GameObject.Find("Plane");
        // Moving the plane to y = 9 puts it above the limit, so the tap plays no climb and the
        // plane keeps falling.
        plane.transform.position = new Vector3(-4f, 9f, 0f);
        Assert.DoesNotContain("climb", Do("tap", "wait 0.02"));
        Assert.True(plane.rigidbody2D.velocity.y < 0f);
    }

    [Fact]
    public void J6_WallsAndStonesComeAfterTheFirstTap()
    {
        // A full second of waiting before the first tap spawns no walls or stones.
        Start("GameScene", "wait 1");
        Assert.Null(GameObject.Find("FullWall(Clone)"));
        Assert.Null(GameObject.Find("Stone(Clone)"));

        Do("tap");
        GameObject wall = null;
        // Polls in 0.02 s steps for up to 20 frames (0.4 s) until the first wall appears.
        for (int i = 0; i < 20 && !wall; i++)
        {
            Do("wait 0.02");
            wall = GameObject.Find("FullWall(Clone)");
        }
        // Wall and stone both spawn at x = 14; 0.5 s later the wall is at 14 − 5.2 × 0.5 = 11.4, a
        // leftward speed of 5.2 units a second.
        Assert.Equal(14f, wall.transform.position.x);
        Assert.Equal(14f, GameObject.Find("Stone(Clone)").transform.position.x);
        Do("wait 0.5");
        Assert.Equal(14f - 5.2f * 0.5f, wall.transform.position.x, 3);

        // After 20 s more, the counts come to exactly 4 score walls and 25 stones, which bounds
        // how many exist after a long run.
        Do("wait 20");
        Assert.Equal(4, Object.FindSceneObjectsOfType(typeof(ScoreWall)).Length);
        Assert.Equal(25, Engine.objects.FindAll(go => go.name == "Stone(Clone)").Count);
    }

    [Theory]
    [InlineData(4f, 0.5f, 0.62f)]
    [InlineData(16f, 0f, 1f)]
    public void DifficultyStartsFromTheAverageAndRaisesTheUpperWallBelow1(float average, float raised, float after)
    {
        // A stored average of 4 starts the game with the upper wall 8.5 above its wall and
        // difficulty 0.62 after 0.2 s; an average of 16 gives a gap of 8 and difficulty 1, so the
        // extra 0.5 appears only in the lower case.
        PlayerPrefs.SetFloat(Main.MOVING_SCORE_AVERAGE_KEY, average);
        Start("GameScene", "tap", "wait 0.2");
        Transform wall = GameObject.Find("FullWall(Clone)").transform;
        Assert.Equal(8f + raised, wall.Find("UpperWall").position.y - wall.position.y, 3);
        Assert.Equal(after, Camera.main.GetComponent<WorldGenerator>().difficulty, 3);
    }

    [Fact]
    public void J7_PassingAWallScores()
    {
        Start("GameScene", "tap", "wait 0.2");
        // The pass command counts one wall passed: the static score becomes 1, the score text
        // shows it and the ding plays.
        string passed = Do("pass", "look");
        Assert.Equal(1, ScoreWall.score);
        Assert.Contains("text Score: 1", passed);
        Assert.Contains("AudioSource.Play: ding", passed);
    }

    [Fact]
    public void J8_CollisionEndsTheGame()
    {
        PlayerPrefs.SetInt("highestScore", 5);
        PlayerPrefs.SetFloat(Main.MOVING_SCORE_AVERAGE_KEY, 2f);
        Start("GameScene", "tap", "wait 0.2", "pass");
        GameObject plane = GameObject.Find("Plane");
        // The speed is read before the hit so that the hit's effect can be checked as a drop of
        // exactly 10.
        float falling = plane.rigidbody2D.velocity.y;

        string crash = Do("hit", "look");
        Assert.Contains("object Explosion(Clone)", crash);
        Assert.Contains("AudioSource.Play: explosion", crash);
        Assert.Contains("AudioSource.Stop: engine", crash);
        Assert.Contains("AdMobPlugin: banner shown", crash);
        Assert.Equal(falling - 10f, plane.rigidbody2D.velocity.y, 3);
        // The crash shows the explosion, stops the engine loop and shows the banner at once, but
        // the panel comes later, and taps no longer climb.
        Assert.DoesNotContain("Game Over!", crash);
        Assert.DoesNotContain("climb", Do("tap"));

        // After 1.5 s the panel reads 0 though 1 was earned, and 0.4 s later it reads 1, so the
        // shown score counts up. The stored 1.9 matches 0.9 × 2 + 0.1 × 1, as J11's 0.1 matches
        // 0.9 × 0 + 0.1 × 1; the best stays 5 because 1 is lower.
        string panel = Do("wait 1.5", "look");
        Assert.Contains("label \"Game Over!\"", panel);
        Assert.Contains("label \"Last Score: 0\"", panel);
        Assert.Contains("label \"Highest Score: 5\"", panel);
        Assert.Equal(1.9f, PlayerPrefs.GetFloat(Main.MOVING_SCORE_AVERAGE_KEY), 3);
        Assert.Equal(5, PlayerPrefs.GetInt("highestScore"));

        // The wall's x is the same 0.4 s apart, so walls stop moving after the crash.
        float x = GameObject.Find("FullWall(Clone)").transform.position.x;
        Assert.Contains("label \"Last Score: 1\"", Do("wait 0.4", "look"));
        Assert.Equal(x, GameObject.Find("FullWall(Clone)").transform.position.x);
    }

    [Fact]
    public void NewBestShowsNiceScoreAndIsSaved()
    {
        // With no stored best, a score of 1 is a new best: the panel says so after 1.8 s, it is
        // stored, and the click at (530, 260) prints a message that contains it.
        Start("GameScene", "tap", "wait 0.2", "pass", "hit");
        Assert.Contains("label \"Nice score!\"", Do("wait 1.8", "look"));
        Assert.Equal(1, PlayerPrefs.GetInt("highestScore"));
        Assert.Contains("highscore+is+1!", Do("click 530 260"));
    }

    [Theory]
    [InlineData(Back, 0, 1)]
    [InlineData("key Escape", 0, 1)]
    [InlineData(Restart, 1, 0)]
    [InlineData("key R", 1, 1)]
    public void GameOverLeavesOrRestarts(string command, int level, int score)
    {
        Start("GameScene", "tap", "wait 0.2", "pass", "hit", "wait 1.6");
        // Every way off the panel hides the banner. Back and Escape load the menu and keep the
        // score at 1; Restart loads the game and resets the score to 0; R also loads the game, but
        // the static score still reads 1.
        Assert.Contains("AdMobPlugin: banner hidden", Do(command, "wait 0.02"));
        Assert.Equal(level, Application.loadedLevel);
        Assert.Equal(score, ScoreWall.score);
    }

    [Fact]
    public void J9_TwitterPostsTheHighScore()
    {
        PlayerPrefs.SetInt("highestScore", 7);
        // From the menu with a stored best of 7, the Twitter button tracks an event and opens a
        // web status whose text carries the score, with spaces as '+' and the link's "://"
        // escaped.
        string shared = Start("", Twitter);
        Assert.Contains("ec=social&ea=twitterPost", shared);
        Assert.Contains("Application.OpenURL: https://twitter.com/?status=My+Flappy+Thunderbolt+highscore+is+7!+Try+to+beat+me!+https%3A%2F%2F", shared);
    }

    [Theory]
    [InlineData("--android com.facebook.katana", Facebook, "fb://page/example")]
    [InlineData("--android", Facebook, "https://www.facebook.com/example")]
    [InlineData("--android com.twitter.android", Twitter, "twitter://post?message=My+")]
    [InlineData("--android com.android.vending", Play + ";wait 0.3;tap;hit;wait 1.6;" + Rate, "market://details?id=com.example.flappythunderbolt")]
    [InlineData("", Play + ";wait 0.3;tap;hit;wait 1.6;" + Rate, "https://play.google.com/store/apps/details?id=com.example.flappythunderbolt")]
    public void ShareOpensTheAppWhereInstalledElseTheWeb(string args, string commands, string url)
    {
        // --android alone selects the Android platform and gives the web addresses; with a package
        // name after it, that app's own scheme is opened instead. Rate is reached through a short
        // game that ends in a hit.
        Assert.Contains("Application.OpenURL: " + url, Start(args, commands.Split(';')));
    }

    [Fact]
    public void HelpUsShareButtonsTrackAndOpen()
    {
        PlayerPrefs.SetInt("appTimesRun", 4);
        // On the help screen, (190, 300) is the Facebook button: it tracks facebookPage and opens
        // the web page, since no app is given.
        string shared = Start("", "key Escape", "click 200 260", "click 190 300");
        Assert.Contains("ec=social&ea=facebookPage", shared);
        Assert.Contains("Application.OpenURL: https://www.facebook.com/example", shared);
    }

    [Fact]
    public void J11_AndroidTracksScreensPlacesTheAdAndTracksScores()
    {
        // On Android, each screen shown is tracked, the score and the average are sent as events,
        // and the ad plugin sits under the object named ADS.
        string played = Start("--android", Play, "wait 0.3", "tap", "wait 0.2", "pass", "hit", "wait 1.6");
        Assert.Contains("t=appview&an=Game&av=1.0&cd=home", played);
        Assert.Contains("t=appview&an=Game&av=1.0&cd=game", played);
        Assert.Contains("ec=highscore&ea=1", played);
        Assert.Contains("ec=highscore_avg&ea=0.1", played);
        Assert.Equal("ADS", GameObject.Find("AdMobPlugin(Clone)").transform.parent.name);
    }

    [Fact]
    public void J12_ReviveDialogDrawsAndLoads()
    {
        // By default the dialog draws the diamond count 3 in black.
        string dialog = Start("ReviveScene", "look");
        Assert.Contains("texture window", dialog);
        Assert.Contains("texture diamond_plus", dialog);
        Assert.Contains("texture revive", dialog);
        Assert.Contains("texture diamond ", dialog);
        Assert.Contains("label \"3\" RGBA(0, 0, 0, 1)", dialog);

        ReviveUI revive = Camera.main.GetComponent<ReviveUI>();
        // Setting the count to 1 redraws it on the next frame in RGBA(1, 0.2, 0.2, 1).
        revive.numDiamonds = 1;
        Assert.Contains("label \"1\" RGBA(1, 0.2, 0.2, 1)", Do("wait 0.02", "look"));

        // (650, 270) loads level 2, which replaces the dialog's ReviveUI with a new one; (600,
        // 180) then goes to level 0.
        Do("click 650 270");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(revive, Camera.main.GetComponent<ReviveUI>());
        Do("click 600 180");
        Assert.Equal(0, Application.loadedLevel);
    }
}
