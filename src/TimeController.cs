/*
 * Time counts only while the state is Playing; the loop keeps the leftover fraction, so 0.7 s then
 * 0.5 s adds one and keeps 0.2.
 */
using UnityEngine;

/// <summary>
/// Counts whole seconds of play.
/// </summary>
public class TimeController : Singleton<TimeController>
{
    public int timebonus;
    float sec;

    void Update()
    {
        if (GameManager.state != GameManager.State.Playing) return;
        sec += Time.deltaTime;
        while (sec >= 1)
        {
            sec -= 1;
            timebonus++;
        }
    }
}
