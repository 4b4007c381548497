/*
 * Gives lazy access to a single component of type T: the first read finds an existing one in the
 * scene or, if there is none, creates a new GameObject named after the type and adds one to it.
 */
using UnityEngine;

// Singleton class as MonoBehaviour
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (T)FindObjectOfType(typeof(T));
                
                // Null, create a container that holds the instance
                if (mInstance == null)
                {
                    GameObject s = new GameObject();
                    s.name = typeof(T) + "Container";
                    mInstance = (T)s.AddComponent(typeof(T));
                }
            }

            return mInstance;
        }

    }

    private static T mInstance;
}
