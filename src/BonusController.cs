using UnityEngine;

/// <summary>
/// A dropped item; its type picks the image shown (7 power up, 8 super power).
/// </summary>
public class BonusController : MonoBehaviour
{
    public int type;

    // A bonus taken again from the pool starts as a new one.
    void OnEnable()
    {
        SetType(0);
    }

    public void SetType(int type)
    {
        this.type = type;
        GetComponent<ImageChange>().ChangeImage(type);
    }

    public void SuperPower()
    {
        SetType(8);
    }
}
