using UnityEngine;

/// <summary>
/// The player's bullet (tag "bull"), taken from and returned to the pool.
/// </summary>
public class BulletController : MonoBehaviour
{
    public float dmg = 1;
    public ListBullet.TypeBullet typeBullet;

    public int GetTypeBullet()
    {
        return (int)typeBullet;
    }

    public void Destroy()
    {
        PoolUtils.Despawn(transform);
    }
}
