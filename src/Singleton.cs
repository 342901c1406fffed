using UnityEngine;

/// <summary>
/// The scene's one T, found on first use and found again after a scene load.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so the new scene's T is looked up.
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
