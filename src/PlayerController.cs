using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // The power of the player's bullets.
    public int levelBull = 1;
}
