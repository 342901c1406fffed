using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Spawns its wave's enemies from the data CreateDataChicken writes, named after this object.
/// </summary>
public class SpawnEnemy : MonoBehaviour
{
    // Spawned enemies still alive; Enemy counts it down when one dies.
    public static int count;
    readonly List<Enemy> spawned = new List<Enemy>();

    // Spawns as the wave appears, so the wave is not taken for cleared before.
    void Awake()
    {
        JsonData data = Load("DataEnemy/" + name);
        for (int i = 0; i < data.Count; i++)
        {
            JsonData d = data[i];
            Enemy enemy = PoolUtils.Spawn<Enemy>("Enemy", transform.position, Quaternion.identity);
            enemy.SetInfo((int)Number(d["Hp"]), (int)Number(d["percentDrop"]), (int)Number(d["point"]), Number(d["delayStartFire"]),
                Number(d["speedBullet"]), (bool)d["isFire"], (bool)d["isLoop"], Number(d["timeLoop"]), (int)Number(d["typeEnemy"]));
            enemy.StartNew(0);
            spawned.Add(enemy);
            count++;
        }
    }

    /// <summary>
    /// Raises the hp of the enemies it spawned, as ConfigEndless does.
    /// </summary>
    public void IsEndLess(int level)
    {
        foreach (Enemy enemy in spawned)
            enemy.UpHp(ConfigEndless.HpUp(level));
    }

    public static JsonData Load(string path)
    {
        return JsonMapper.ToObject(((TextAsset)Resources.Load(path)).text);
    }

    public static float Number(JsonData value)
    {
        if (value.IsDouble) return (float)(double)value;
        if (value.IsLong) return (long)value;
        return (int)value;
    }
}
