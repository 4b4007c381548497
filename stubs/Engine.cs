// Stand-in for the Unity player's loop (not rebuilt). The host (example/) hands in the scenes'
// layouts and drives the frames, the keys and the clicks; each frame is 0.02 s.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // The scenes' names in build order, and what builds the named scene's objects
        public static string[] levels;
        public static Action<string> layout;

        public static List<GameObject> objects = new List<GameObject>();
        // What the last frame drew
        public static List<string> drawn = new List<string>();
        public static bool quit;

        internal static double time;
        internal static int frame;
        internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector2? click;
        static List<Component> sleeping;

        // Pressed for the next frame
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        // A mouse click at a GUI point in the next frame
        public static void Click(Vector2 point)
        {
            keys.Add(KeyCode.Mouse0);
            click = point;
        }

        // Runs build, holding the Awake of what it adds until all of it stands
        public static void Build(Action build)
        {
            if (sleeping != null)
            {
                build();
                return;
            }
            sleeping = new List<Component>();
            build();
            List<Component> woken = sleeping;
            sleeping = null;
            foreach (Component c in woken)
            {
                if (objects.Contains(c.gameObject))
                {
                    Wake(c);
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (sleeping != null)
            {
                sleeping.Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            c.awake = true;
            c.Send("Awake");
            Behaviour behaviour = c as Behaviour;
            if (behaviour && behaviour.enabled)
            {
                c.Send("OnEnable");
            }
        }

        // Replaces the scene, keeping what DontDestroyOnLoad marked
        public static void Load(string level)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (ReferenceEquals(go.transform.parent, null) && !go.kept)
                {
                    go.Kill();
                }
            }
            Application.loadedLevel = Array.IndexOf(levels, level);
            Build(delegate { layout(level); });
        }

        public static void Frame()
        {
            time += 0.02;
            frame++;
            Send("FixedUpdate");
            foreach (Rigidbody2D body in Object.FindSceneObjectsOfType(typeof(Rigidbody2D)))
            {
                body.Step();
            }
            Send("Update");
            foreach (MonoBehaviour m in Object.FindSceneObjectsOfType(typeof(MonoBehaviour)))
            {
                if (m)
                {
                    m.ResumeCoroutines();
                }
            }
            drawn = new List<string>();
            Send("OnGUI");

            keys.Clear();
            click = null;
            foreach (KeyValuePair<Object, double> d in doomed.ToArray())
            {
                if (d.Value <= time + 0.0001)
                {
                    doomed.Remove(d);
                    d.Key.Kill();
                }
            }
            if (Application.isLoadingLevel)
            {
                string level = Application.loading;
                Application.loading = null;
                Load(level);
            }
        }

        // Sends a frame's message to each enabled MonoBehaviour, after its Start
        static void Send(string message)
        {
            foreach (MonoBehaviour m in Object.FindSceneObjectsOfType(typeof(MonoBehaviour)))
            {
                if (m && m.enabled && !m.started)
                {
                    m.started = true;
                    m.Send("Start");
                }
                if (m && m.enabled)
                {
                    m.Send(message);
                }
            }
        }

        // What the player does on quitting: every object is destroyed and the prefs are written;
        // the next launch reads them afresh
        public static void Quit()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.Kill();
            }
            doomed.Clear();
            keys.Clear();
            click = null;
            Application.loading = null;
            quit = false;
            PlayerPrefs.Save();
            PlayerPrefs.prefs = null;
        }
    }
}
