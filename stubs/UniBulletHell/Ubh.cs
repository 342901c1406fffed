// Small replacement of the bullet-hell library (UniBulletHell): only the calls the scripts make.
using UnityEngine;

// The scene's one T, made when the scene has none.
public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

// The library's own clock, which its bullets move by; Pause stops it and Resume restarts it.
public class UbhTimer : UbhSingletonMonoBehavior<UbhTimer>
{
    float time;
    bool paused;

    void Update()
    {
        if (!paused) time += Time.deltaTime;
    }

    public void Pause() { paused = true; }
    public void Resume() { paused = false; }
}

// A ship of the library; Explosion spawns its explosion where the ship is.
public class UbhSpaceship : MonoBehaviour
{
    public GameObject explosionPrefab;

    public void Explosion()
    {
        if (explosionPrefab != null) Instantiate(explosionPrefab, transform.position, Quaternion.identity);
    }
}
