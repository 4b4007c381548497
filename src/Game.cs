using UnityEngine;

public class Game : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Pixel x to relative screen x [0, 1]
    public static float ScreenToRelativeX(int x)
    {
        // Multiplying by 1.0f forces float division; int division would give 0 for every pixel
        // inside the screen.
        return 1.0f * x / Screen.width;
    }

    // Pixel y to relative screen y [0, 1]
    public static float ScreenToRelativeY(int y)
    {
        return 1.0f * y / Screen.height;
    }

    public static int RelativeToScreenX(float x)
    {
        // The cast truncates: 0.5 on a 1080-pixel width gives 540, 0.3333 gives 359.
        return (int)(x * Screen.width);
    }

    public static int RelativeToScreenY(float y)
    {
        return (int)(y * Screen.height);
    }

    // [0, 1] to pixel coordinates
    public static Vector2 RelativeToScreen(Vector2 relative)
    {
        return new Vector2(relative.x * Screen.width, relative.y * Screen.height);
    }
    
    // Pixel coordinates to [0, 1]
    public static Vector2 ScreenToRelative(Vector2 screen)
    {
        return new Vector2(screen.x / Screen.width, screen.y / Screen.height);
    }

    // Convert a screen to relative rect [0, 1]
    public static Rect ScreenToRelative(Rect screen)
    {
        // Width and height scale by the same factors as position, so the rect keeps its share of
        // the screen.
        return new Rect(screen.xMin / Screen.width, screen.yMin / Screen.height,
            screen.width / Screen.width, screen.height / Screen.height); 
    }

    // Convert a relative to screen rect (px)
    public static Rect RelativeToScreen(Rect relative)
    {
        return new Rect(relative.xMin * Screen.width, relative.yMin * Screen.height,
            relative.width * Screen.width, relative.height * Screen.height);
    }
}
