using UnityEngine;

public class AppRunTracker : Singleton<AppRunTracker> {

	// Use this for initialization
	void Start () {
        Debug.Log("Running the tracker Start");
        // A missing key reads as 0, so the first launch stores 1.
        int times = PlayerPrefs.GetInt("appTimesRun");
        times = times + 1;
        PlayerPrefs.SetInt("appTimesRun", times);
        Debug.Log("Times run: " + times);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
