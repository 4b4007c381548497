/*
 * Draws a revive panel on each OnGUI pass: a background, two picture buttons and a diamond count.
 * Each button is a texture with an invisible, unstyled button over the same rectangle. The
 * diamond-plus button loads MainMenuScene and the revive button reloads the current level.
 */
using UnityEngine;

public class ReviveUI : MonoBehaviour 
{
	public Texture2D window;
	public Texture2D diamond;
	public Texture2D diamondPlus;
	public Texture2D revive;
	
	/// <summary>
	/// This class only displays the count and never changes it.
	/// </summary>
	public int numDiamonds = 3;
	
	public Rect backgroundRect = new Rect(0.65f, 0.2f, 0.34f, 0.5f);
	public Rect diamondPlusRect = new Rect(0.68f, 0.29f, 0.13f, 0.19f);
	public Rect reviveRect = new Rect(0.72f, 0.52f, 0.2f, 0.12f);
	public Rect diamondRect = new Rect(0.89f, 0.295f, 0.08f, 0.1f);
	public Rect numDiamondsRect = new Rect(0.83f, 0.115f, 0.06f, 0.45f);
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		// Background revive GUI
		GUI.DrawTexture(Game.RelativeToScreen(backgroundRect), window);
		
		// Diamond+ button
		GUI.DrawTexture(Game.RelativeToScreen(diamondPlusRect), diamondPlus);
		if (GUI.Button(Game.RelativeToScreen(diamondPlusRect), string.Empty, new GUIStyle()))
		{
			Application.LoadLevel("MainMenuScene");
		}
		
		// Revive button
		GUI.DrawTexture(Game.RelativeToScreen(reviveRect), revive);
		if (GUI.Button(Game.RelativeToScreen(reviveRect), string.Empty, new GUIStyle()))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// Current diamonds
		GUI.DrawTexture(Game.RelativeToScreen(diamondRect), diamond);
		GUIStyle numbersStyle = new GUIStyle();
		// The font scales against a 600-pixel screen height: 600 gives 70 and 900 gives 105.
		numbersStyle.fontSize = (int)(70f * (Screen.height / 600f));
		numbersStyle.fontStyle = FontStyle.Bold;
		// Counts of 0 or 1 are drawn red; the default of 3 is drawn black.
		if (numDiamonds < 2) 
		{
			numbersStyle.normal.textColor = new Color(1f, 0.2f, 0.2f);
		}
		else
		{
			numbersStyle.normal.textColor = new Color(0f, 0f, 0f);		
		}
		
		// numDiamondsRect ends at 0.83 + 0.06 = 0.89, where diamondRect begins, so right alignment
		// keeps the digits against the icon as the count grows.
		numbersStyle.alignment = TextAnchor.MiddleRight;		
		GUI.Label(Game.RelativeToScreen(numDiamondsRect), numDiamonds.ToString(), numbersStyle);
		
	}
}
