// Stand-in for the real-time match room, which cannot run here. The room would set peerConnect
// and peerLoadDone; nothing is sent to an opponent, each call is logged.
using UnityEngine;

public class MultiPlayerController : Singleton<MultiPlayerController>
{
    public bool peerConnect = true;
    public bool peerLoadDone;

    public void LoadingSuccess() { Debug.Log("MultiPlayerController.LoadingSuccess"); }
    public void LeaveRoom() { Debug.Log("MultiPlayerController.LeaveRoom"); }
    public void SendLose() { Debug.Log("MultiPlayerController.SendLose"); }

    // Gives the player back the stake of a match that did not happen.
    public void GoldBack()
    {
        Singleton<GoldInapp>.Instance.UpdateGold(ItemManager.goldMulti);
    }
}
