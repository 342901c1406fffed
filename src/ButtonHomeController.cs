/*
 * Holds the handlers for home-screen buttons: one opens level select through the scene loader, two
 * hand off to the leaderboard and app-invite services, and one is empty.
 */
using UnityEngine;

public class ButtonHomeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartGame()
    {
        Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
    }

    public void Setting()
    {

    }

    public void LeaderBoard()
    {
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }

    public void InviteFB()
    {
        Facebook.Unity.FB.Mobile.AppInvite(new System.Uri("https://fb.me/" + Facebook.Unity.FB.AppId));
       
    }
}
