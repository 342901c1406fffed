using UnityEngine;

/// <summary>
/// The opponent's progress in a match, as the match room reports it.
/// </summary>
public class MultiPeerInfo : Singleton<MultiPeerInfo>
{
    public int wave = 1;
    public int timeInWave;
    public bool peerDie;

    public int getWave()
    {
        return wave;
    }

    public int getTimeInWave()
    {
        return timeInWave;
    }
}
