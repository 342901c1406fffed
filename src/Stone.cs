using UnityEngine;

/// <summary>
/// A rock that falls at its speed, can be shot down, and goes back to the pool below the screen.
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

    void OnTriggerEnter2D(Collider2D c)
    {
        // The player's bullets count only while playing, as for an Enemy.
        if (c.gameObject.tag != "bull" || GameManager.state != GameManager.State.Playing)
            return;
        BulletController bu = c.GetComponent<BulletController>();
        hp -= bu.dmg;
        bu.Destroy();
        if (hp > 0)
            return;
        Singleton<Score>.Instance.AddPoint(pointForDie);
        PoolUtils.Spawn("Explosion", transform.position, Quaternion.identity);
        if (dropBonus && Random.Range(0, 100) < percentBonus)
            PoolUtils.Spawn("Bonus", transform.position, Quaternion.identity);
        PoolUtils.Despawn(transform);
    }
}
