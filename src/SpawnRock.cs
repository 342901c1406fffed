using UnityEngine;
using LitJson;

/// <summary>
/// Spawns its wave's rocks from the data CreateDataRock writes, named after this object.
/// </summary>
public class SpawnRock : MonoBehaviour
{
    // Spawns as the wave appears, so the wave is not taken for cleared before.
    void Awake()
    {
        JsonData data = SpawnEnemy.Load("DataRockWave/" + name);
        for (int i = 0; i < data.Count; i++)
        {
            JsonData d = data[i];
            float speed = SpawnEnemy.Number(d["speed"]);
            // A rock reaches y = 8 after its delayTime, so it starts that far above.
            Vector3 position = new Vector3(SpawnEnemy.Number(d["x"]), 8 + speed * SpawnEnemy.Number(d["delayTime"]), 0);
            Stone stone = PoolUtils.Spawn<Stone>("Stone", position, Quaternion.identity);
            stone.transform.parent = transform;
            stone.hp = SpawnEnemy.Number(d["hp"]);
            stone.percentBonus = (int)SpawnEnemy.Number(d["percentDrop"]);
            stone.dropBonus = (bool)d["isDrop"];
            stone.pointForDie = (int)SpawnEnemy.Number(d["point"]);
            stone.speed = speed;
        }
    }

    /// <summary>
    /// Raises the hp of the rocks it spawned, as ConfigEndless does.
    /// </summary>
    public void IsEndLess(int level)
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).GetComponent<Stone>().UpHp(ConfigEndless.HpUp(level));
    }
}
