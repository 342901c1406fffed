/*
 * Tracks gold earned today per mode, each capped at 1000 and saved to PlayerPrefs. Awake either
 * resets the totals for a new day or reloads them. GetNotification compares the total against the
 * reward tiers already claimed.
 */
using UnityEngine;

public class DailyTaskManager : MonoBehaviour {
    public static int goldCampaign;
    public static int goldEndless;
	public static int goldBoss;
	public static int goldPVP;
    public static int coutMake;
	// Use this for initialization; in Awake, so "Day" is read before DailyGiftManager stamps today.
	void Awake () {
	    if(PlayerPrefs.GetInt("Day", 0) != 0)
            StartCheck();
	}
    void StartCheck() {
        // For a new day, StartNew resets the totals; on the same day, UpdateValue reloads them; a
        // past date leaves the statics at their defaults.
        if (System.DateTime.Now.Year < PlayerPrefs.GetInt("Year", 0))
            return;
        if (DailyGiftManager.Today() > PlayerPrefs.GetInt("Day", 0))
            StartNew();
        if (DailyGiftManager.Today() == PlayerPrefs.GetInt("Day", 0))
            UpdateValue();
    }
    
    void StartNew() {
        goldPVP = 0;
        goldEndless = 0;
        goldCampaign = 0;
        goldBoss = 0;
        // Saving the zeroed totals also clears the stored DT values.
        UpdateData(0,0,0,0);
        coutMake = 0;
        // Clears the claimed flags for the four reward buttons.
        PlayerPrefs.SetInt("ClickOne", 0);
        PlayerPrefs.SetInt("ClickTwo", 0);
        PlayerPrefs.SetInt("ClickThree", 0);
        PlayerPrefs.SetInt("ClickFour", 0);
        PlayerPrefs.SetInt("CoutMake", 0);
    }
    public static void UpdateValue() {
        goldCampaign = PlayerPrefs.GetInt("DTCampaign", 0);
        goldEndless = PlayerPrefs.GetInt("DTEndless", 0);
        goldBoss = PlayerPrefs.GetInt("DTBoss", 0);
        goldPVP = PlayerPrefs.GetInt("DTPVP", 0);
        coutMake = PlayerPrefs.GetInt("CoutMake", 0);
    }
    /// <summary>
    /// Adds to each mode and caps it at 1000. For example, 900 plus 300 stores 1000.
    /// </summary>
    public static void UpdateData(int gCampaign,int gEndless = 0, int gBoss = 0, int gPVP = 0) {
		goldCampaign += gCampaign;
		if(goldCampaign > 1000)	goldCampaign = 1000;
        PlayerPrefs.SetInt("DTCampaign", goldCampaign);
		goldEndless += gEndless;
		if(goldEndless > 1000) goldEndless = 1000;
        PlayerPrefs.SetInt("DTEndless", goldEndless);
		goldBoss += gBoss;
		if(goldBoss > 1000) goldBoss = 1000;
        PlayerPrefs.SetInt("DTBoss",goldBoss);
		goldPVP += gPVP;
		if(goldPVP > 1000) goldPVP = 1000;
        PlayerPrefs.SetInt("DTPVP",goldPVP);
    }
    public static bool GetNotification() {
        // True once an unclaimed tier exists. For example, a total of 2000 with coutMake 1 gives
        // 1000 ≥ 1000, so it is true.
        if (goldBoss + goldCampaign + goldEndless + goldPVP - 1000 >= coutMake * 1000)
            return true;
        return false;
    }
    public static int GetAllGoldMake() {
        return goldBoss + goldCampaign + goldEndless + goldPVP;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
