/*
 * Shows today's task progress bars and the four gold reward buttons. Start scales each bar from
 * DailyTaskManager's totals. It also enables only the buttons whose thousand-gold tier is reached
 * and not yet claimed. Each click pays once, records the claim in PlayerPrefs, and raises coutMake
 * for the notification check.
 */
using UnityEngine;

public class DailyTaskView : MonoBehaviour {
    public Transform viewCampaign;
    public Transform viewBoss;
    public Transform viewEndless;
    public Transform viewPVP;
    public Transform viewAllCollection;
    public EventClickButton btn1000;
    public EventClickButton btn2000;
    public EventClickButton btn3000;
    public EventClickButton btn4000; 
    public SoundFollow done;
	bool click1, click2, click3,click4;
	// Use this for initialization
	void Start () {
		// Each mode caps at 1000, so its bar scale runs from 0 to 1.
		viewCampaign.localScale = new Vector3(DailyTaskManager.goldCampaign / 1000.0f, 1,1);
        viewBoss.localScale = new Vector3(DailyTaskManager.goldBoss / 1000.0f, 1, 1);
        viewEndless.localScale = new Vector3(DailyTaskManager.goldEndless / 1000.0f, 1, 1);
		viewPVP.localScale = new Vector3(DailyTaskManager.goldPVP / 1000.0f, 1, 1);
        // The total bar uses total/1000 × 1.025. For example, 2000 gives 2.05.
        viewAllCollection.localScale = new Vector3(DailyTaskManager.GetAllGoldMake() / 1000.0f *1.025f , 1 ,1);
        // Integer division counts full tiers. For example, 2999 gives 2.
        int all = DailyTaskManager.GetAllGoldMake() / 1000;
        // Without braces, the else belongs to the inner if: claimed shows image 0 with no handler,
        // and unclaimed shows image 1 with a handler attached.
        if(all >= 1)
            if (PlayerPrefs.GetInt("ClickOne", 0) == 1)
            {
                btn1000.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn1000.GetComponent<ImageChange>().ChangeImage(1);
                btn1000.OnClickButton += Btn1000ClickListen;
            }
        if(all >= 2)
            if (PlayerPrefs.GetInt("ClickTwo", 0) == 1)
            {
                btn2000.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn2000.GetComponent<ImageChange>().ChangeImage(1);
                btn2000.OnClickButton += Btn2000ClickListen;
            }
        if(all >= 3)
            if (PlayerPrefs.GetInt("ClickThree", 0) == 1)
            {
                btn3000.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn3000.GetComponent<ImageChange>().ChangeImage(1);
                btn3000.OnClickButton += Btn3000ClickListen;
            }
        // The four modes cap the total at 4000, so 4 is the highest tier count.
        if(all == 4)
            if (PlayerPrefs.GetInt("ClickFour", 0) == 1)
            {
                btn4000.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn4000.GetComponent<ImageChange>().ChangeImage(1);
                btn4000.OnClickButton += Btn4000ClickListen;
            }
	}
	void Btn1000ClickListen() {
        // The bool stops repeat clicks in this session; the PlayerPrefs flag stops them on later
        // opens.
        if (click1) return;
        click1 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickOne", 1);
        btn1000.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(500);
        // Persisting the count keeps GetNotification from reporting a tier that is already paid.
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
    }
    void Btn2000ClickListen()
    {
        if (click2) return;
        click2 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickTwo", 1);
        btn2000.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(1000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
    }
    void Btn3000ClickListen()
    {
        if (click3) return;
        click3 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickThree", 1);
        btn3000.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(2000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
    }
    void Btn4000ClickListen() {
        if (click4) return;
        click4 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickFour", 1);
        btn4000.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(4000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake", DailyTaskManager.coutMake);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
