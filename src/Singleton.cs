using UnityEngine;

//this setup allows all scripts to access the singleton class data
//used for:
//  GameStatus
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

	//a public interface to the private static _instance
    public static T Instance
    {
        get
        {
            // Creates a new object with the component the first time it is needed, so Instance
            // never returns null.
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).ToString());
                _instance = go.AddComponent<T>();
            }

            return _instance;
        }
    }

    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else
        {
            // Removes duplicates so only the first instance survives.
            if (this != _instance)
            {
                Destroy(gameObject);
            }
        }
    }

    public virtual void OnApplicationQuit()
    {
        _instance = null;
        Destroy(gameObject);
    }
}
