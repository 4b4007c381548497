/*
 * Runs the game-over flow of a round and keeps the player's stored statistics. Start loads the
 * high score and a moving score average from PlayerPrefs and, on Android, tracks the screen and
 * spawns an ad object. OnGameLost is guarded by handlingGameLost. It knocks the Plane down, then
 * hands AdvInvoke a closure that stops the WorldGenerator, saves any new best, refreshes the share
 * text, updates the average and starts UpdateScoreCor. OnGUI draws the game-over panel only after
 * that closure sets gameLost, and UpdateScoreCor counts the displayed score up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Main : AdvBehaviour 
{
	public const string MOVING_SCORE_AVERAGE_KEY = "movingScoreAverage";
	
	public Texture2D window;
	
	public Texture2D back;
	public Texture2D restart;
	
	/// <summary>
	/// gameLost turns the panel on in OnGUI. handlingGameLost makes any later OnGameLost call
	/// return at once.
	/// </summary>
	public bool gameLost = false;
	public bool handlingGameLost = false;
	
	/// <summary>
	/// WorldGenerator.StartGeneration reads this value to set its starting difficulty.
	/// </summary>
	public float movingScoreAverage;
	
	private int highestScore;
	/// <summary>
	/// Only UpdateScoreCor writes this field, stepping it from 0 up to the round's score.
	/// </summary>
	private int lastScore;
	
	// Use this for initialization
	void Start () 
	{		
		// Load the moving score average and store it
		if (!PlayerPrefs.HasKey(MOVING_SCORE_AVERAGE_KEY))
		{
			// Seeding 0 on first launch means the first run starts WorldGenerator at difficulty 0.
			PlayerPrefs.SetFloat(MOVING_SCORE_AVERAGE_KEY, 0f);
			PlayerPrefs.Save();
		}

		movingScoreAverage = PlayerPrefs.GetFloat(MOVING_SCORE_AVERAGE_KEY);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			GoogleAnalytics.instance.TrackScreen("game");
		}

		//Load highest score
		if (PlayerPrefs.HasKey("highestScore"))
		{
			// highestScore stays 0 when the key is absent.
			highestScore = PlayerPrefs.GetInt("highestScore");
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			GameObject admobPrefab = Resources.Load("AdMobPlugin") as GameObject;
			GameObject admobInstance = Instantiate(admobPrefab) as GameObject;
			admobInstance.transform.parent = GameObject.Find("ADS").transform;
		}
		
		Facebook facebook = GameObject.Find("GAMEOVERSOCIAL").GetComponent<Facebook>();
		// Start is called directly on the game-over share component, and that component's OnGUI is
		// called from this class's OnGUI.
		facebook.Start();
	}
	
	public void OnDestroy()
	{
		// Hides the banner that OnGameLost shows, so leaving the scene does not leave it on
		// screen.
		AdMobPlugin.HideBannerView();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenuScene");
		}
		
		if (Input.GetKeyDown(KeyCode.R))
		{
			// The R key restarts GameScene while keeping the current score. WorldGenerator.Start
			// reads tempStartingScore into ScoreWall.score and deletes the key, so a score of 12
			// carries into the next run once.
			PlayerPrefs.SetInt("tempStartingScore", ScoreWall.score);
			PlayerPrefs.Save();
			Application.LoadLevel("GameScene");
		}
	}
	
	void OnGUI()
	{
		if (gameLost)
		{
			// Background for game over options
			GUI.DrawTexture(Game.RelativeToScreen(new Rect(0.2f, 0.17f, 0.4f, 0.58f)), window);
			
			// Back button
			Rect backRect = Game.RelativeToScreen(new Rect(0.25f, 0.555f, 0.08f, 0.1f));
			GUI.DrawTexture(backRect, back);
			
			// An invisible button with an empty GUIStyle sits over each drawn texture, so the
			// picture itself is the click area.
			if (GUI.Button(backRect, string.Empty, new GUIStyle()))
			{
				Application.LoadLevel("MainMenuScene");
			}
			
			// Restart button
			Rect restartRect = Game.RelativeToScreen(new Rect(0.45f, 0.545f, 0.1f, 0.12f));
			GUI.DrawTexture(restartRect, restart);
			
			if (GUI.Button(restartRect, string.Empty, new GUIStyle()))
			{
				// Reloads the current level. Unlike the R key it saves no starting score, so
				// WorldGenerator resets the score to 0.
				Application.LoadLevel(Application.loadedLevel);
			} 	
			
			// Game over title
			GUIStyle gameOverScoreStyle = new GUIStyle();
			gameOverScoreStyle.fontSize = 40;
			gameOverScoreStyle.fontStyle = FontStyle.Bold;
			
			// While UpdateScoreCor counts up, lastScore is below highestScore, so the title shows
			// a red "Game Over!". It turns to a green "Nice score!" only when the count reaches
			// the best. For example, a new best of 7 turns green on the final step.
			if (lastScore < highestScore)
			{
				gameOverScoreStyle.normal.textColor = new Color(1f, 0.2f, 0.2f);
			}
			else
			{
				gameOverScoreStyle.normal.textColor = new Color(0.2f, 1f, 0.2f);
			}
			gameOverScoreStyle.alignment = TextAnchor.UpperCenter;
			GUI.Label(Game.RelativeToScreen(new Rect(0.2f, 0.275f, 0.4f, 0.45f)), (lastScore < highestScore ? "Game Over!" : "Nice score!"), gameOverScoreStyle);
			
			// Last score
			gameOverScoreStyle = new GUIStyle();
			gameOverScoreStyle.fontSize = 30;
			gameOverScoreStyle.fontStyle = FontStyle.Bold;
			gameOverScoreStyle.normal.textColor = Color.blue;
			GUI.Label(Game.RelativeToScreen(new Rect(0.25f, 0.38f, 0.4f, 0.45f)), "Last Score: " + lastScore.ToString(), gameOverScoreStyle);
			
			// High score
			gameOverScoreStyle = new GUIStyle();
			gameOverScoreStyle.fontSize = 30;
			gameOverScoreStyle.fontStyle = FontStyle.Bold;
			gameOverScoreStyle.normal.textColor = Color.black;
			GUI.Label(Game.RelativeToScreen(new Rect(0.25f, 0.44f, 0.4f, 0.45f)), "Highest Score: " + highestScore.ToString(), gameOverScoreStyle);
			
			
			
			
			Facebook facebook = GameObject.Find("GAMEOVERSOCIAL").GetComponent<Facebook>();
			// Draws the share component's GUI inside this panel on each OnGUI pass while gameLost
			// is true.
			facebook.OnGUI();
		}
	}
	
	public void OnGameLost()
	{
		// A second call during the fall or the delay does nothing.
		if (handlingGameLost)
		{
			return;
		}
		
		AdMobPlugin.ShowBannerView();		

		handlingGameLost = true;
		
		Plane p = GameObject.Find("Plane").GetComponent<Plane>();
		
		/// Fall down cartoon-like
		p.gameObject.rigidbody2D.AddForce(0f, -10f, ForceMode.Impulse);
		p.gameObject.rigidbody2D.AddTorque(0.2f);
		// Disabling the Plane component stops its Update calls, while its body keeps falling under
		// the impulse and torque.
		p.enabled = false;		

		// The closure runs through AdvInvoke with 1.5f, after the fall has begun.
		AdvInvoke(delegate() 
		{
			gameLost = true;
			
			WorldGenerator g = Camera.main.GetComponent<WorldGenerator>();
			// Stopping the coroutines ends wall and stone spawning. Disabling the component also
			// stops its Update from moving the existing objects.
			g.StopAllCoroutines();
			g.enabled = false;
			
			int score = ScoreWall.score;
			
			// Update high score
			if (score > highestScore)
			{
				// Only a strictly higher score is saved; a tie keeps the stored value and is not
				// tracked.
				highestScore = score;
				PlayerPrefs.SetInt("highestScore", highestScore);
				PlayerPrefs.Save();
				
				// Track a high score on GA.
				if (Application.platform == RuntimePlatform.Android)
				{
					GoogleAnalytics.instance.TrackEvent("highscore", highestScore.ToString());
				}			
			}
			
			// The share text is built once a new best is saved, so it shares that best.
			int savedHighestScore = PlayerPrefs.GetInt("highestScore");
			
			Facebook facebook = GameObject.Find("GAMEOVERSOCIAL").GetComponent<Facebook>();
			facebook.twitterText = string.Format("My Flappy Thunderbolt highscore is {0}! Try to beat me! {1}",
												 savedHighestScore,
												 "https://play.google.com/store/apps/details?id=com.example.flappythunderbolt");
			
			// Track the moving score average
			movingScoreAverage = PlayerPrefs.GetFloat(MOVING_SCORE_AVERAGE_KEY);
			// For example, a stored average of 5 and a score of 15 give (45 + 15) / 10 = 6. Each
			// run moves the average a tenth of the way toward its score.
			movingScoreAverage = ((movingScoreAverage * 9f) + score) / 10f; // average with the last 10 runs.
			PlayerPrefs.SetFloat(MOVING_SCORE_AVERAGE_KEY, movingScoreAverage);
			PlayerPrefs.Save();
			
			Debug.Log("highscore_avg: " + movingScoreAverage);
			
			if (Application.platform == RuntimePlatform.Android)
			{
				GoogleAnalytics.instance.TrackEvent("highscore_avg", movingScoreAverage.ToString());
			}
			
			// The coroutine gets the score captured above, so later changes to ScoreWall.score do
			// not affect the count.
			StartCoroutine(UpdateScoreCor(score));
			
		}, 1.5f);

		
	}
	
	public IEnumerator UpdateScoreCor(int targetScore)
	{
		int cnt = 0;
		// Counts from 0 through targetScore inclusive, 0.2 s apart. A score of 10 takes 11 steps,
		// about 2.2 s, and a score of 0 sets 0 once and ends.
		while (cnt <= targetScore)
		{
			lastScore = cnt;
			yield return new WaitForSeconds(0.2f);
			
			++cnt;
		}
		
		yield return null;
	}
}
