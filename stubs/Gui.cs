// Stand-in for the Unity engine (not rebuilt): immediate-mode GUI, input and textures. What a
// frame draws is kept in Engine.drawn for the host to print.
namespace UnityEngine
{
    public static class GUI
    {
        public static int depth;
        public static GUISkin skin;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add("label \"" + text + "\" " + style.normal.textColor + " " + position);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f)
        {
            Engine.drawn.Add("texture " + image.name + " " + position);
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, null);
        }

        // True for the click of this frame that falls inside, which no later button gets
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add("button \"" + text + "\" " + position);
            if (Engine.click == null || !position.Contains(Engine.click.Value))
            {
                return false;
            }
            Engine.click = null;
            return true;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUISkin : Object
    {
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public static class Input
    {
        // True in the one frame for which the host pressed the key
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }
}
