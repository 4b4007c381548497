/*
 * Shows a two-step prompt: first a yes/no question, then a request to rate or share the game with
 * two dismiss buttons. The flags questionGUI and helpusGUI pick which panel OnGUI draws on each
 * pass. The Yes handler swaps the flags and calls OnEnable by hand. Every dismiss button destroys
 * the component, and Unity then runs OnDisable, which switches the social component off.
 */
using UnityEngine;

public class HelpUs : MonoBehaviour 
{
	
	public Texture2D windowBackground;
	public GUISkin necromancerSkin;
	public Facebook social;
	
	/// <summary>
	/// questionGUI starts true and helpusGUI false, so the first GUI pass shows only the question.
	/// The Yes handler is the only place that swaps them.
	/// </summary>
	private bool questionGUI = true;
	private bool helpusGUI;
	
	/// <summary>
	/// These rectangles are passed through Game.RelativeToScreen on every draw, so editing them in
	/// the Inspector moves the widgets on the next GUI pass.
	/// </summary>
	public Rect questionWindowBackgroundRect = new Rect(0.1f, 0.3f, 0.8f, 0.4f);
	public Rect questionRect = new Rect(0.09f, 0.4f, 0.8f, 0.4f);
	public Rect yesRect = new Rect(0.2f, 0.51f, 0.25f, 0.15f);
	public Rect noRect = new Rect(0.55f, 0.51f, 0.25f, 0.15f);
	
	public Rect helpUsWindowBackgroundRect = new Rect(0.1f, 0f, 0.8f, 0.98f);
	public Rect helpUsTextRect = new Rect(0.17f, 0.17f, 0.8f, 0.9f);
	public Rect rateUsTextRect = new Rect(0.17f, 0.27f, 0.8f, 0.9f);
	public Rect socialUsTextRect = new Rect(0.17f, 0.5f, 0.8f, 0.9f);
	public Rect helpUsYesRect = new Rect(0.19f, 0.72f, 0.3f, 0.2f);
	public Rect helpUsNoRect = new Rect(0.52f, 0.72f, 0.3f, 0.2f);
	
	// Use this for initialization
	void Start () 
	{
		// GetInt returns 0 when the key has never been saved, so a first launch shares a highscore
		// of 0.
		int highscore = PlayerPrefs.GetInt("highestScore");
		
		// The share text is set once here and is not refreshed anywhere else in this class.
		Facebook facebook = gameObject.GetComponent<Facebook>();
		facebook.twitterText = string.Format("My Flappy Thunderbolt highscore is {0}! Try to beat me! {1}",
											 highscore,
											 "https://play.google.com/store/apps/details?id=com.example.flappythunderbolt");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void DrawQuestionGUI()
	{
		GUI.DrawTexture(Game.RelativeToScreen(questionWindowBackgroundRect), windowBackground);
		GUIStyle style = new GUIStyle();
		// The font scales with screen height against an 800-pixel base. A height of 800 gives 60,
		// 1200 gives 90, and 500 gives 37 because the int cast truncates 37.5.
		style.fontSize = (int)(60 * (Screen.height / 800f));
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.black;
		style.alignment = TextAnchor.UpperCenter;
		
		GUI.Label(Game.RelativeToScreen(questionRect), "Do you like this game?", style);
		
		// The custom skin is swapped in only for the buttons and restored afterwards, so later
		// OnGUI code keeps the previous skin.
		GUISkin oldskin = GUI.skin;
		GUI.skin = necromancerSkin;
		if (GUI.Button(Game.RelativeToScreen(yesRect), "Yes!"))
		{
			questionGUI = false;
			helpusGUI = true;
			// This is called by hand because the component is already enabled. Unity's own
			// OnEnable call ran while helpusGUI was still false, so social was not switched on
			// then.
			OnEnable();
		}
		
		if (GUI.Button(Game.RelativeToScreen(noRect), "Not much"))
		{
			// Destroying the component ends both panels, and OnDisable switches social off.
			Destroy(this);
		}
		GUI.skin = oldskin;
	}
	
	public void DrawHelpUs()
	{
		GUI.DrawTexture(Game.RelativeToScreen(helpUsWindowBackgroundRect), windowBackground);
		
		// "Please, Help Us!" text
		GUIStyle style = new GUIStyle();
		style.fontSize = (int)(60 * (Screen.height / 800f));
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.black;
		style.alignment = TextAnchor.UpperLeft;
		
		GUI.Label(Game.RelativeToScreen(helpUsTextRect), "Please, help us get known!", style);
		
		// "Rate us text" 
		style.fontSize = (int)(60 * (Screen.height / 800f));
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.black;
		style.alignment = TextAnchor.UpperLeft;
		
		GUI.Label(Game.RelativeToScreen(rateUsTextRect), "Rate us!", style);
		
		
		// "Or share it...." text
		style.fontSize = (int)(40 * (Screen.height / 800f));
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.black;
		style.alignment = TextAnchor.UpperLeft;
		
		GUI.Label(Game.RelativeToScreen(socialUsTextRect), "Or share us on facebook or twitter!", style);
		
		
		// "Done already!" button
		GUISkin oldskin = GUI.skin;
		GUI.skin = necromancerSkin;
		if (GUI.Button(Game.RelativeToScreen(helpUsYesRect), "Done already!"))
		{
			// Each exit button logs its own event name before destroying the component.
			GoogleAnalytics.instance.TrackEvent("helpus", "doneAlready");
			Destroy(this);
		}
		
		// "Maybe later" button
		if (GUI.Button(Game.RelativeToScreen(helpUsNoRect), "Maybe later!"))
		{
			GoogleAnalytics.instance.TrackEvent("helpus", "maybeLater");
			Destroy(this);
		}
		GUI.skin = oldskin;
	}
	
	public void OnEnable()
	{
		if (helpusGUI)
		{
			social.enabled = true;
		}
		
		// This runs on every enable, including the manual call from the Yes handler, so the screen
		// can be tracked again within one showing.
		GoogleAnalytics.instance.TrackScreen("helpus");
	}
		
	public void OnDisable()
	{
		social.enabled = false;
	}
	
	public void OnGUI()
	{
		// A depth of -10 draws this GUI in front of OnGUI code that uses higher depth values.
		GUI.depth = -10;
		if (questionGUI)
		{	
			DrawQuestionGUI();
		}
		
		if (helpusGUI)
		{
			DrawHelpUs();
		}
	}
}
