using UnityEngine;

public class DailyTaskController : MonoBehaviour {
    public GameObject notification;
    // Use this for initialization
    void Start () {
        // Badge shows when a gold tier is ready to claim.
        notification.SetActive(DailyTaskManager.GetNotification());	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
