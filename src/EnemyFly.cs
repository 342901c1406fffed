using UnityEngine;
using DG.Tweening;

/// <summary>
/// A flying enemy; it shakes when damage other than a bullet reaches it.
/// </summary>
public class EnemyFly : MonoBehaviour
{
    public void TakeDmg()
    {
        transform.DOShakePosition(0.3f, 0.2f, 10, 90, false);
    }
}
