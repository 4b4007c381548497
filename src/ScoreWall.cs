using UnityEngine;

// Class that manages score and increments
public class ScoreWall : MonoBehaviour {

    public AudioClip dingClip;
    /// <summary>
    /// Static, so all walls share it and it survives scene loads; nothing here resets it.
    /// </summary>
    public static int score = 0;

    // Use this for initialization
    void Start()
    {
        UpdateScore();
    }

    void UpdateScore() 
    {
        GUIText txt = GameObject.Find("Score").GetComponent<GUIText>();
        txt.text = score.ToString();
    }

    // Score triggered
    void OnTriggerEnter2D(Collider2D other) 
    {
        ScoreWall.score++;
        UpdateScore();
        Singleton<AudioManager>.Instance.Play(dingClip, 0.3f);
    }
}
