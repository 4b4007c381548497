/*
 * Draws clickable social icons with immediate-mode GUI. When one is pressed, it logs an analytics
 * event and opens the matching Android app through its URL scheme if that app's package is
 * installed, or a web page otherwise. Start loads the icon textures from Resources and, if the
 * rects were given as screen fractions, converts them to pixels once. Other scripts may overwrite
 * the public rects and texts before drawing, as the main menu does.
 */
using System;
using UnityEngine;

public class Facebook : MonoBehaviour {

	//Define extenal variables
	public Rect facebookRect = new Rect(100,100,57,57);
	public Rect twitterRect = new Rect(100,160,57,57);
	public Rect rateRect = new Rect(100,220,57,57);
	public bool normalizedCoords = false;
	
	public bool showTwitter = true;
	public bool showFacebook = true;
	public bool showRate = false;
	
	public string twitterText;
	public string facebookPageID;
	public string googlePlayPageID;
	
	//Load the button textures
	private Texture2D facebookLogo;
	private Texture2D twitterLogo;
	private Texture2D rateLogo;
	
	//Instanciate the textures load
	public void Start(){
		facebookLogo = Resources.Load("facebook_logo") as Texture2D;
		twitterLogo = Resources.Load("twitter_logo") as Texture2D;
		rateLogo = Resources.Load("rate_star") as Texture2D;

	    // With normalizedCoords, each rect is read as a fraction of the screen, e.g. x 0.1 on a
	    // 1080-pixel-wide screen becomes 108 px.
	    if (normalizedCoords)
	    {
	        facebookRect = Game.RelativeToScreen(facebookRect);
	        twitterRect = Game.RelativeToScreen(twitterRect);
            rateRect = Game.RelativeToScreen(rateRect);


	        // Width is set to the converted height so each icon stays square whatever the screen's
	        // aspect ratio.
	        facebookRect.width = facebookRect.height;
	        twitterRect.width = twitterRect.height;
            rateRect.width = rateRect.height;

	        // Cleared so the flag matches the rects, which now hold pixels.
	        normalizedCoords = false;
	    }
	}
	
	//Setup UI buttons
	public void OnGUI(){
		// A negative depth draws this GUI above GUI from scripts with a higher depth.
		GUI.depth = -100;
		
		if(showFacebook){
			GUI.DrawTexture(facebookRect, facebookLogo);
			// A button with an empty, default-constructed style draws nothing, so the texture
			// drawn just before shows through while the button only catches the click.
			if (GUI.Button(facebookRect, string.Empty, new GUIStyle()))
            {
                GoogleAnalytics.instance.TrackEvent("social", "facebookPage");
				FacebookPage(facebookPageID);
			}
		}
		
		if(showTwitter){
			GUI.DrawTexture(twitterRect, twitterLogo);
			if (GUI.Button(twitterRect, string.Empty, new GUIStyle()))
            {
                GoogleAnalytics.instance.TrackEvent("social", "twitterPost");
				TwitterPost(twitterText);
			}
		}

        if (showRate)
        {
            GUI.DrawTexture(rateRect, rateLogo);
            if (GUI.Button(rateRect, string.Empty, new GUIStyle()))
            {
                GoogleAnalytics.instance.TrackEvent("social", "rate");
                GoogleRate(googlePlayPageID);
            }
        }
	}
	
	//Open the facebook app or page or prompt
	private void FacebookPage(string pageID){
		// If the Facebook app package is installed, its own URL scheme opens the page inside the
		// app.
		if(CheckPackageAppIsPresent("com.facebook.katana")){
			Application.OpenURL("fb://page/" + pageID);
		} else {
			Application.OpenURL("https://www.facebook.com/" + pageID);
		}
	}
	
	//Open the twitter app or page or prompt
	private void TwitterPost(string message){
		if(CheckPackageAppIsPresent("com.twitter.android")){
			// The message is URL-escaped so spaces and symbols survive as a query parameter.
			Application.OpenURL("twitter://post?message=" + WWW.EscapeURL(message));
		} else {
			Application.OpenURL("https://twitter.com/?status=" + WWW.EscapeURL(message));
		}
	}

    private void GoogleRate(string appId)
    {
        if (CheckPackageAppIsPresent("com.android.vending"))
        {
            Application.OpenURL("market://details?id=" + appId);
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + appId);
        }
    }

    //Check if a specific package is present on the system
    public static bool CheckPackageAppIsPresent(string package)
	{
		// The lookup relies on Android Java calls, so every other platform reports the package as
		// absent and the web URLs are used.
		if(Application.platform != RuntimePlatform.Android){
			return false;
		}

		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		// Fetches every installed package and compares names one by one, so the cost grows with
		// the number of installed apps.
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int num = appList.Call<int>("size");
		for(int i = 0; i < num; i++){
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
			string pkg = appInfo.Get<string>("packageName");
			// Each element's Java reference is released as soon as its name has been read.
			appInfo.Dispose();
			if(pkg.CompareTo(package) == 0){
				return true;
			}
		}
		return false;
	}
}
