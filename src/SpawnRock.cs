using UnityEngine;
using LitJson;

/// <summary>
/// Spawns its wave's rocks from the data CreateDataRock writes, named after this object.
/// </summary>
public class SpawnRock : MonoBehaviour
{
    int hpUp;

    void Start()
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
            stone.hp = SpawnEnemy.Number(d["hp"]) + hpUp;
            stone.percentBonus = (int)SpawnEnemy.Number(d["percentDrop"]);
            stone.dropBonus = (bool)d["isDrop"];
            stone.pointForDie = (int)SpawnEnemy.Number(d["point"]);
            stone.speed = speed;
        }
    }

    /// <summary>
    /// Raises the hp of the rocks it spawns, as ConfigEndless does.
    /// </summary>
    public void IsEndLess(int level)
    {
        hpUp = 10 + (level / 10 - 1) * 3 - level % 10;
    }
}
