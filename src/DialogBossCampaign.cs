/*
 * Plays the end-of-boss result panel in steps half a second apart. OnEnable leads to ShowTime,
 * then ShowGold, then ShowUi. On a win, gold depends on the level and difficulty: it is larger
 * when a new star is earned, and doubled with x2Gold. The amount feeds the daily tasks and
 * achievements, and the result is reported to analytics.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class DialogBossCampaign : MonoBehaviour {
    public TextMesh time;
    public TextMesh gold;
    public GameObject timeObj;
    public GameObject goldObj;
    public GameObject ui;
    public bool isWin;
    void OnEnable()
    {
        Invoke("ShowTime", 0.5f);
    }
    /// <summary>
    /// Credits the gold half a second after its text appears.
    /// </summary>
    IEnumerator ShowGold(int goldUp) {
        yield return new WaitForSeconds(0.5f);
        Singleton<GoldInapp>.Instance.UpdateGold(goldUp);
    }
    void ShowTime()
    {
		timeObj.SetActive (true);
        time.text = Singleton<TimeController>.Instance.timebonus + "";
        Invoke("ShowGold", 0.5f);
    }
    void ShowGold()
    {
		goldObj.SetActive (true);
        if (isWin)
        {
            int starclear = PlayerPrefs.GetInt("StarBoss" + GameManager.levelScene,0);
            int goldUp = 0;
            // A new star is earned only while stored stars are below the chosen difficulty.
            if (starclear < GameManager.difficultLevelBoss)
            {
                starclear++;
                PlayerPrefs.SetInt("StarBoss" + GameManager.levelScene,starclear);
                // For example, level 3 at difficulty 2 gives (1000 + 200) × 2 / 2 = 1200;
                // repeating it later gives 1200 × 2 / 20 = 120.
                goldUp = (1000 + 100 * (GameManager.levelScene - 1)) * GameManager.difficultLevelBoss / 2;
                SingletonGame<GPSManager>.Instance.PutHighStar();
            }
            else 
                goldUp = (1000 + 100 * (GameManager.levelScene - 1)) *GameManager.difficultLevelBoss / 20;
            if (PlayerPrefs.GetInt("x2Gold") == 1)
                goldUp = 2 * goldUp;
			gold.text = "+" + goldUp;
			DailyTaskManager.UpdateData (0, 0, goldUp, 0);
            StartCoroutine(ShowGold(goldUp));
            AchivermentManager.timesKillboss++;
            Singleton<AchivermentManager>.Instance.UpdateData();
            Singleton<GoogleAnalyticManager>.Instance.ReportEvent(EventCategory.Boss_W, "Android" + GameManager.levelScene + "-" + GameManager.difficultLevelBoss);
        }
        else
            Singleton<GoogleAnalyticManager>.Instance.ReportEvent(EventCategory.Boss_L, "Android" + GameManager.levelScene + "-" + GameManager.difficultLevelBoss);

        Invoke("ShowUi",0.5f);
    }
    void ShowUi() {
        ui.SetActive(true);
        // Set only once the buttons are shown.
        Singleton<EventBackButton>.Instance.endGameSuccess = true;
    }
    /// <summary>
    /// Resets the panel so the next OnEnable can replay the steps.
    /// </summary>
    public void HiddenAll()
    {
        ui.SetActive(false);
        goldObj.SetActive(false);
        timeObj.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
