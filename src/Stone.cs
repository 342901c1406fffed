using UnityEngine;

/// <summary>
/// A rock that falls at its speed and goes back to the pool below the screen.
/// </summary>
public class Stone : MonoBehaviour
{
    public float hp;
    public int percentBonus;
    public bool dropBonus;
    public int pointForDie;
    public float speed;

    public void UpHp(int hpUp)
    {
        hp += hpUp;
    }

    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime * speed);
        if (transform.position.y <= -7)
            PoolUtils.Despawn(transform);
    }
}
