using UnityEngine;

/// <summary>
/// Counts down on its TextMesh; at zero the match is decided by GameManager.CheckEndGame.
/// </summary>
public class MultiWinLoseController : Singleton<MultiWinLoseController>
{
    public int seconds = 10;
    int left;

    public void StartCoutDown()
    {
        // A countdown already running goes on.
        if (left > 0)
            return;
        left = seconds;
        GetComponent<TextMesh>().text = left + "";
        InvokeRepeating("CountDown", 1, 1);
    }

    void CountDown()
    {
        left--;
        GetComponent<TextMesh>().text = left + "";
        if (left > 0)
            return;
        CancelInvoke();
        Singleton<GameManager>.Instance.CheckEndGame();
    }

    public void StopCoutDown()
    {
        CancelInvoke();
        left = 0;
    }
}
