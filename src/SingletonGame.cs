using UnityEngine;

/// <summary>
/// Like Singleton, but makes a new object with T when the scene has none.
/// </summary>
public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (Singleton<T>.Instance == null)
                new GameObject(typeof(T).Name).AddComponent<T>();
            return Singleton<T>.Instance;
        }
    }
}
