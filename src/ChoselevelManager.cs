/*
 * Drives the level-select screen's two tabs, boss and campaign. Button handlers are attached two
 * seconds after start. Each handler shows one group, hides the other and swaps both button images.
 * The boss tab is refused until the saved level reaches 4.
 */
using UnityEngine;
using System.Collections;

public class ChoselevelManager : MonoBehaviour {
	public GameObject groupBoss;
	public GameObject groupCampaign;
	public EventClickButton btnBoss;
	public EventClickButton btnCampaign;
    public GameObject dialogCustom;
	// Use this for initialization
	void Start () {
		StartCoroutine (ActiveClick ());
	}
    IEnumerator ActiveClick() {
        // Clicks made before this delay do nothing, because no handler is attached yet.
        yield return new WaitForSeconds(2);
        btnBoss.OnClickButton += HandleEventManagerOnClickBoss;
        btnCampaign.OnClickButton += HandleEventManagerOnClickCampaign;
    }
	// Update is called once per frame
	void Update () {
	
	}
	void HandleEventManagerOnClickBoss(){
		// Levels 0–3 are blocked, so a saved Level of 4 is the first one that opens the boss tab.
		if (PlayerPrefs.GetInt("Level") < 4) {
            Singleton<DialogConfirm>.Instance.Show("Please pass 3 levels in\ncampaign mode fisrt", null,null);
			return;
		}
		groupBoss.SetActive (true);
		groupCampaign.SetActive (false);
        // Image 1 marks the active tab and image 0 the inactive one.
        btnBoss.GetComponent<ImageChange>().ChangeImage(1);
        btnCampaign.GetComponent<ImageChange>().ChangeImage(0);
        dialogCustom.SetActive(false);
    }
	void HandleEventManagerOnClickCampaign(){
        groupBoss.SetActive(false);
        groupCampaign.SetActive(true);
        btnBoss.GetComponent<ImageChange>().ChangeImage(0);
        btnCampaign.GetComponent<ImageChange>().ChangeImage(1);
	}
}
