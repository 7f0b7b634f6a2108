/*
 * Lazily resolves one instance of T. The first Instance access looks for an existing T in the
 * scene; when none exists, it creates a new GameObject with T attached and keeps it across scene
 * loads. Lookup runs under a lock, and Instance returns null once the quitting flag has been set.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    /// <summary>
    /// Static fields belong to each closed generic type, so every T has its own instance, lock and
    /// quitting flag.
    /// </summary>
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // When more than one T exists, the first one found is returned and nothing is
                    // created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }
    }

    /// <summary>
    /// Sets the quitting flag for this T, after which every Instance access returns null.
    /// </summary>
    public void OnDestory()
    {
        applicationIsQuitting = true;
    }
}
