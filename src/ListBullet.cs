/// <summary>
/// Holds only the bullet type enum; as int, Normal is 0 and Crit 1.
/// </summary>
public class ListBullet
{
    public enum TypeBullet
    {
        Normal,
        Crit
    }
}
