using UnityEngine;

// Plane class
// - explosion state
// - rise using space or tap
public class Plane : MonoBehaviour {

    public GameObject explosionEffect;
    public AudioClip explosionSound;
    public AudioClip engineSound;
    public AudioClip engineSoundHill;
    public AudioClip music;

    /// <summary>
    /// Gravity is applied in FixedUpdate only after the first tap, so the plane holds still until
    /// then.
    /// </summary>
    public float gravity = -22;
    public float planeForce = 10;

	public float heightLimit = 8.0f;
    public float planeUpVelocity = 0f;

    AudioSource mEngineSoundSource;
    AudioSource mMusic;

    // The number of taps makes the game start, until first tap nothing happens
    public long mTaps = 0;

    public Texture2D tapIcon;

    // Use this for initialization
    void Start()
    {
        mEngineSoundSource = Singleton<AudioManager>.Instance.PlayLoop(engineSound, gameObject.transform, 0.2f);
        mMusic = Singleton<AudioManager>.Instance.PlayMusic(music, 1.0f);
    }

    /// <summary>
    /// Any collision ends the game; the explosion is parented to the plane and destroyed after 2
    /// seconds.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision) 
    {
        // Collisions still reach the script once the lost game has disabled it
        if (!enabled)
        {
            return;
        }

        // Explosion
        GameObject exp = Instantiate(explosionEffect, gameObject.transform.position, Quaternion.identity) as GameObject;
        Destroy(exp, 2);
        exp.transform.parent = gameObject.transform;

        // Explosion sound
        Singleton<AudioManager>.Instance.Play(explosionSound, 0.8f);
        mEngineSoundSource.Stop();

        // Main call
        Main m = Camera.main.GetComponent<Main>();
        m.OnGameLost();
    }

    // Start tapping to play
    void OnGUI() 
    {
        // Shown only while mTaps is 0; the first tap hides it for good.
        if (mTaps == 0)
        {
            GUIStyle gs = new GUIStyle();
            gs.fontSize = 40;
            gs.fontStyle = FontStyle.Bold;
            gs.normal.textColor = new Color(1, 0.2f, 0.2f);
            gs.alignment = TextAnchor.UpperCenter;

            GUI.Label(Game.RelativeToScreen(new Rect(0.3f, 0.275f, 0.4f, 0.45f)), "Tap the screen to fly!", gs);

            Rect tapRect = Game.RelativeToScreen(new Rect(0.3f, 0.4f, 0.2f, 0.3f));
            GUI.DrawTexture(tapRect, tapIcon, ScaleMode.ScaleToFit, true, 0.45f);
        }
    }

    // Called every physics step
    void FixedUpdate()
    {
        if (mTaps > 0)
        {
            // GRAVITY
            Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();
            rb.AddForce(new Vector3(0, gravity, 0));
        }
    }

    // Update is called once per frame
    void Update()
    {
        Rigidbody2D rb = gameObject.GetComponent<Rigidbody2D>();


        // UP/DOWN action
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            // The first tap only starts the game and gives no lift; later taps lift only below
            // heightLimit.
            if (mTaps > 0)
            {
                // Resetting velocity before the impulse makes every tap give the same climb
                // whatever the current fall speed.
                if (gameObject.transform.position.y < heightLimit)
                {
                    // Return to original verticalSpeed
                    rb.velocity = new Vector2(0, 0.2f);

                    // Make the plane gain height
                    rb.AddForce(new Vector3(0, planeForce, 0), ForceMode.Impulse);

                    // Play sound
                    Singleton<AudioManager>.Instance.Play(engineSoundHill, 0.3f);
                }
            }
            // Counted even above heightLimit, so the first tap always switches gravity on.
            mTaps++;
        }
    }
}
