using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts' own rules, called as other scripts call them, on the stand-in's frames
public class ScriptTests : Launch
{
    /// <summary>
    /// Reads mInstance through a derived class so a test can see which instance the singleton
    /// holds.
    /// </summary>
    class Manager : UnitySingleton<Manager>
    {
        public static Manager Current
        {
            get { return (Manager)mInstance; }
        }
    }

    static GoogleAnalytics Analytics(string propertyID, string appName, string appVersion)
    {
        // The fields are set after AddComponent returns, so they are in place before any later
        // call such as VerifyInstanceSetup or a Track.
        GoogleAnalytics ga = (GoogleAnalytics)new GameObject("GA").AddComponent(typeof(GoogleAnalytics));
        ga.propertyID = propertyID;
        ga.appName = appName;
        ga.appVersion = appVersion;
        return ga;
    }

    [Fact]
    public void J10_EachTrackPostsOneMeasurementProtocolHit()
    {
        GoogleAnalytics ga = Analytics("UA-1-1", "Game", "1.0");
        ga.TrackScreen("home");
        ga.TrackEvent("social", "rate");
        // Every hit starts with version 1, the property and the machine name as client id, and
        // each Track prints exactly one line.
        string hit = "WWW: http://www.google-analytics.com/collect v=1&tid=UA-1-1&cid=" + SystemInfo.deviceUniqueIdentifier;
        Assert.Equal(hit + "&t=appview&an=Game&av=1.0&cd=home" + Environment.NewLine
            + hit + "&t=event&an=Game&av=1.0&ec=social&ea=rate" + Environment.NewLine, Do());
    }

    [Theory]
    [InlineData(null, "Game", "1.0", "PropertyID not set")]
    [InlineData("XA-1-1", "Game", "1.0", "does not seem to be right")]
    [InlineData("ua-1-1", "", "1.0", "valid appName")]
    [InlineData("UA-1-1", "Game", null, "valid appVersion")]
    [InlineData("ua-1-1", "Game", "1.0", null)]
    public void VerifyInstanceSetupLogsEachProblem(string propertyID, string appName, string appVersion, string problem)
    {
        // A null problem means a valid setup: the lower-case prefix ua- passes, and Contains("")
        // always holds.
        Assert.Equal(problem == null, Analytics(propertyID, appName, appVersion).VerifyInstanceSetup());
        Assert.Contains(problem ?? "", Do());
    }

    [Fact]
    public void SecondAnalyticsDestroysItself()
    {
        GoogleAnalytics first = Analytics("UA-1-1", "Game", "1.0");
        GoogleAnalytics second = Analytics("UA-1-1", "Game", "1.0");
        Assert.Same(first, GoogleAnalytics.instance);
        // Compared with == so that UnityEngine.Object's equality decides whether the second
        // component was destroyed; only the first remains, both in the scene and as the instance.
        Assert.True(second == null);
        Assert.Single(Object.FindSceneObjectsOfType(typeof(GoogleAnalytics)));
    }

    [Fact]
    public void J13_GameConvertsPixelsAndFractions()
    {
        // On the 800 × 480 screen, 400 / 800 = 0.5 and 120 / 480 = 0.25, while 0.3333 × 800 =
        // 266.64 becomes 266, so the fraction is dropped, not rounded. The rect (0.1, 0.1, 0.5,
        // 0.5) scales to (80, 48, 400, 240), and (80, 240, 400, 144) scales back to (0.1, 0.5,
        // 0.5, 0.3).
        Assert.Equal(0.5f, Game.ScreenToRelativeX(400));
        Assert.Equal(0.25f, Game.ScreenToRelativeY(120));
        Assert.Equal(266, Game.RelativeToScreenX(0.3333f));
        Assert.Equal(240, Game.RelativeToScreenY(0.5f));
        Assert.Equal("(200, 120)", Game.RelativeToScreen(new Vector2(0.25f, 0.25f)).ToString());
        Assert.Equal("(0.5, 0.25)", Game.ScreenToRelative(new Vector2(400f, 120f)).ToString());
        Assert.Equal("(80, 48, 400, 240)", Game.RelativeToScreen(new Rect(0.1f, 0.1f, 0.5f, 0.5f)).ToString());
        Assert.Equal("(0.1, 0.5, 0.5, 0.3)", Game.ScreenToRelative(new Rect(80f, 240f, 400f, 144f)).ToString());
    }

    [Theory]
    [InlineData(ForceMode.Force, 0.1f)]
    [InlineData(ForceMode.Impulse, 5f)]
    [InlineData(ForceMode.Acceleration, 0.2f)]
    [InlineData(ForceMode.VelocityChange, 10f)]
    public void ForceModesChangeVelocityInOnePhysicsStep(ForceMode mode, float change)
    {
        // With mass 2, a push of 10 and one 0.02 s step, Force gives 10 / 2 × 0.02 = 0.1, Impulse
        // 10 / 2 = 5, Acceleration 10 × 0.02 = 0.2 and VelocityChange 10.
        Rigidbody2D body = new GameObject("Body", typeof(Rigidbody2D)).rigidbody2D;
        body.mass = 2f;
        body.AddForce(0f, 10f, mode);
        Engine.Frame();
        Assert.Equal(change, body.velocity.y, 4);
    }

    [Fact]
    public void AdvInvokeRunsTheActionAfterItsDelay()
    {
        AdvBehaviour behaviour = (AdvBehaviour)new GameObject("Timer").AddComponent(typeof(AdvBehaviour));
        bool ran = false;
        behaviour.AdvInvoke(delegate { ran = true; }, 0.1f);
        // At 0.02 s a frame, four frames reach 0.08 s, short of the 0.1 s delay; the fifth reaches
        // it and runs the action.
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame();
        }
        Assert.False(ran);
        Engine.Frame();
        Assert.True(ran);
    }

    [Fact]
    public void SingletonFindsOrMakesItsInstance()
    {
        // With none in the scene, Instance makes an object named AudioManagerContainer and returns
        // that same one afterwards; once it is destroyed, an AudioManager added elsewhere is found
        // instead.
        AudioManager made = Singleton<AudioManager>.Instance;
        Assert.Equal("AudioManagerContainer", made.name);
        Assert.Same(made, Singleton<AudioManager>.Instance);

        Object.DestroyImmediate(made.gameObject);
        AudioManager placed = (AudioManager)new GameObject("Audio").AddComponent(typeof(AudioManager));
        Assert.Same(placed, Singleton<AudioManager>.Instance);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void UnitySingletonFindsTheOneElseMakesOneThatSurvivesLoads(int placed)
    {
        // Starts ReviveScene so that there is a scene to load again later.
        Start("ReviveScene");
        for (int i = 0; i < placed; i++)
        {
            new GameObject("Placed", typeof(Manager));
        }
        // Found is taken before Current is read, so with none placed it is null, and with one
        // placed Current returns that one. With two placed, a warning about more than one is
        // printed and Current is not the one found.
        Object found = Object.FindObjectOfType(typeof(Manager));
        Manager manager = Manager.Current;
        Assert.Equal("Manager", manager.name);
        Assert.Equal(placed == 1, manager == found);
        Assert.Equal(placed > 1, Do().Contains("more than one Manager"));

        // The load replaces the scene at the end of the next frame. A placed singleton goes with
        // the scene, while one the singleton made itself survives, which leaves exactly one.
        Application.LoadLevel("ReviveScene");
        Do("wait 0.02");
        Assert.Equal(placed != 1, (bool)manager);
        Assert.Equal(placed == 1 ? 0 : 1, Object.FindSceneObjectsOfType(typeof(Manager)).Length);
    }
}
