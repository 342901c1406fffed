using UnityEngine;

/// <summary>
/// Runs a level's waves, the (inactive) children of this object, one copy at a time. A wave is
/// over when nothing is left in it and no spawned enemy is alive.
/// </summary>
public class LevelManager : SingletonGame<LevelManager>
{
    int wave;
    int numOfWave = -1;
    bool endless;
    bool running;
    GameObject current;

    void Start()
    {
        SpawnEnemy.count = 0;
        // Campaign and boss levels start by themselves; endless waits for StartEndless.
        if (!Singleton<GameManager>.Instance.endless && transform.childCount > 0)
            NextWave();
    }

    void Update()
    {
        if (!running)
            return;
        if (current != null && (SpawnEnemy.count > 0 || current.GetComponentInChildren<Enemy>() != null
            || current.GetComponentInChildren<Stone>() != null || current.GetComponentInChildren<EggController>() != null))
            return;
        Destroy(current);
        NextWave();
    }

    void NextWave()
    {
        numOfWave++;
        if (numOfWave >= transform.childCount)
        {
            if (!endless)
            {
                running = false;
                GameManager.state = GameManager.State.Win;
                return;
            }
            numOfWave = 0;
        }
        wave++;
        GameObject source = transform.GetChild(numOfWave).gameObject;
        current = Instantiate(source, source.transform.position, Quaternion.identity);
        // The spawners load their data by the wave's name, not the copy's.
        current.name = source.name;
        current.SetActive(true);
        if (endless && current.GetComponent<ConfigEndless>() != null)
            current.GetComponent<ConfigEndless>().IsEndLess(wave);
        running = true;
    }

    public void StartEndless()
    {
        endless = true;
        NextWave();
    }

    /// <summary>
    /// Resumes the endless run that GameManager.SaveEndless stored, at the saved wave.
    /// </summary>
    public void StartSave()
    {
        endless = true;
        wave = PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzQJHwY="), 1) - 1;
        numOfWave = PlayerPrefs.GetInt(EncryptManager.decode("MA4bSy0dBCwNMg9YFg=="), 0) - 1;
        NextWave();
    }

    public int GetWave()
    {
        return wave;
    }

    public int GetNumOfWave()
    {
        return numOfWave;
    }
}
