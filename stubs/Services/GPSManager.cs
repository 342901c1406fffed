// Stand-in for the Play Games sign-in and leaderboards, which cannot run here: it logs each call.
using UnityEngine;

public class GPSManager : SingletonGame<GPSManager>
{
    public void AuthenticateAndShowLeaderBoard() { Debug.Log("GPSManager.AuthenticateAndShowLeaderBoard"); }
    public void PutHighStar() { Debug.Log("GPSManager.PutHighStar"); }
    public void PutHighestScore() { Debug.Log("GPSManager.PutHighestScore"); }
    public void PutHighestWave(int wave) { Debug.Log("GPSManager.PutHighestWave " + wave); }
    public void PutLevel(int level) { Debug.Log("GPSManager.PutLevel " + level); }
    public void PutPvP() { Debug.Log("GPSManager.PutPvP"); }
}
