/*
 * Spawns and scrolls walls and background stones for one round. Start sets ScoreWall.score from a
 * carried-over key or to 0, then polls until the Plane has been tapped. StartGeneration derives
 * difficulty from Main's moving average and starts two endless spawning coroutines. Update shifts
 * every tracked wall and stone left each frame, and each list is trimmed from its oldest end.
 * Main.OnGameLost stops these coroutines and disables the component, which freezes all movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldGenerator : AdvBehaviour 
{
	/// <summary>
	/// A moving average of 8 or more gives full difficulty from the first wall.
	/// </summary>
	private const float DIFFICULTY_ADAPTED_MAX_SCORE = 8f;
	
	private float mMaxHeight = 0.04f;
	private float mMinHeight = -5.61f;
	private float speed = 5.2f;
	private float creationInterval = 1.9f;
	
	private List<GameObject> mWalls = new List<GameObject>();
	private List<GameObject> mStones = new List<GameObject>();
	
	public float difficulty = 1f;
	
	public GameObject wallPrefab;
	public GameObject stonePrefab;
	
	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.HasKey("tempStartingScore"))
		{
			int tempStartingScore = PlayerPrefs.GetInt("tempStartingScore");
			ScoreWall.score = tempStartingScore;
			// Deleting the key means a carried-over score applies to one scene load only.
			PlayerPrefs.DeleteKey("tempStartingScore");
		}
		else
		{
			ScoreWall.score = 0;
		}
		
		if (wallPrefab == null)
		{
			wallPrefab = Resources.Load("FullWall") as GameObject;
		}
		
		StartCoroutine(WaitForStart());
	}
	
	public IEnumerator WaitForStart()
	{
		while(true)
		{
			GameObject plane = GameObject.Find("Plane");
			// Expects an object named Plane with a Plane component. It is checked every 0.2 s
			// until mTaps is above 0.
			Plane pl = plane.GetComponent<Plane>();
			if (pl.mTaps > 0)
			{
				StartGeneration();
				yield break;
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public void StartGeneration()
	{
		Debug.Log("Starting generation coroutines");

		Main main = GameObject.Find("Main Camera").GetComponent<Main>();
		
		// An average of 4 gives 0.5, 10 is capped to 1, and 0 gives 0.
		difficulty = Mathf.Min(1f, main.movingScoreAverage / DIFFICULTY_ADAPTED_MAX_SCORE);
		Debug.Log("Moving score average is: " + main.movingScoreAverage);
		Debug.Log ("Initial difficulty loaded: " + difficulty);
		
		StartCoroutine(SpawnWallsCor());
		StartCoroutine(SpawnStonesCor());
	}
	
	public IEnumerator SpawnWallsCor()
	{
		while (true)
		{			
			CreateWall();
			
			// Once the fifth wall is added the oldest is destroyed, so at most 4 walls stay live.
			if (mWalls.Count > 4)
			{
				GameObject wallToRemove = mWalls[0];
				mWalls.RemoveAt(0);
				Destroy(wallToRemove);
			}
			
			// Difficulty rises after each wall. Starting from 0.5, walls are built at 0.5, 0.62,
			// 0.74, 0.86 and 0.98, and at 1 from the sixth wall on.
			difficulty = Mathf.Min(1f, difficulty + 0.12f);
			
			yield return new WaitForSeconds(creationInterval);
		}
	}
	
	public IEnumerator SpawnStonesCor()
	{
		while (true)
		{
			CreateStone();
			
			if (mStones.Count > 25)
			{
				GameObject stoneToRemove = mStones[0];
				mStones.RemoveAt(0);
				Destroy(stoneToRemove);
			}
			
			// A new stone appears every 0.1 to 0.8 s; the oldest is removed past 25.
			yield return new WaitForSeconds(Random.RandomRange(0.1f, (0.8f)));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		foreach(GameObject wall in mWalls)
		{
			// Objects move 5.2 units per second. With walls created every 1.9 s, successive walls
			// are about 9.9 units apart.
			wall.transform.position -= new Vector3(speed * Time.deltaTime, 0f, 0f);
		}
		foreach(GameObject s in mStones)
		{
			s.transform.position -= new Vector3(speed * Time.deltaTime, 0f, 0f);
		}
	}
	
	private void CreateWall()
	{
		float heightOffset = Random.RandomRange(mMinHeight, mMaxHeight);
		
		GameObject wall = Instantiate(wallPrefab, new Vector3(14f , heightOffset, 2f), Quaternion.identity) as GameObject;
		
		if (difficulty < 1f)
		{
			GameObject child = wall.transform.Find("UpperWall").gameObject;
			// UpperWall is raised by 1 - difficulty units: 0.5 lifts it 0.5, and full difficulty
			// leaves it in place.
			child.transform.position += new Vector3(0f, 1f * (1f - difficulty), 0f);
		}
		
		mWalls.Add(wall);
	}
	
	private void CreateStone()
	{
		float heightOffset = -3.42f;
		
		GameObject stone = Instantiate(stonePrefab, new Vector3(14f, heightOffset, -18f), Quaternion.identity) as GameObject;
		// The two-argument Vector3 leaves the z scale at 0, with x drawn from 0.2 to 0.4 and y
		// from 0.2 to 0.3.
		stone.transform.localScale = new Vector3(Random.Range(0.2f, 0.4f), Random.Range (0.2f, 0.3f));
		
		mStones.Add(stone);
	}
}
