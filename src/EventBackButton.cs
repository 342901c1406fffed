using UnityEngine;

public class EventBackButton : Singleton<EventBackButton>
{
    // Set when the level has ended and its result is shown.
    public bool endGameSuccess;
}
