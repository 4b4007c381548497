using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : UnitySingleton<T>
{
	// Instance
	private static T _mInstance;
	
	// intance being used
    protected static UnitySingleton<T> mInstance
    {
        get
        {		
			
            // The instance is looked up lazily on first access and cached in the static field.
            if (!_mInstance) //if noone registered itself as _mInstance
            {
                T[] managers = FindSceneObjectsOfType(typeof(T)) as T[]; //search for existing instances
                if (managers.Length != 0) //if there's at least one
                {
                    if (managers.Length == 1) //if we got exactly one in there
                    {
                        _mInstance = managers[0];
                        _mInstance.name = typeof (T).Name; //and name it after this instance
                        return _mInstance;
                    }
                    else //multiple instances, print error
                    {
                        // With duplicates, every found object is destroyed and a fresh one is
                        // built below, so no existing instance is kept.
                        Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
                        foreach (T manager in managers)
                            Destroy(manager.gameObject);
                    }
                }
                // The created object survives scene loads; an instance found in the scene is not
                // marked that way.
                var go = new GameObject(typeof(T).Name, typeof(T)); //create a new instance
                _mInstance = go.GetComponent<T>();
                DontDestroyOnLoad(go); //get it to be permanent
            }
            return _mInstance; //return the _mInstance
        }
		set 
		{
			// A value that is not of type T is stored as null, so the next read searches again.
			_mInstance = value as T;
		}
    }
}
