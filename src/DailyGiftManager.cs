/*
 * Runs the seven-day daily gift and then a sale offer. Start advances the saved day cycle at most
 * once per calendar day, reports the streak counters, and slides the panel in. Accept grants gold
 * and an item for that day, then hides the panel. ShowSaleItem picks a random sale item from those
 * not excluded by owned ships or x2Gold.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
public class DailyGiftManager : MonoBehaviour {
	public ImageChange[] listChange;
	public EventClickButton accept;
	/// <summary>
	/// Static, so other scripts can read the flag and the current gift index without a reference.
	/// </summary>
	public static bool checkDaily;
	bool showDaily;
	public static int dayReturn;
	public SoundFollow begin;
	public SoundFollow makeEnd;
	// "Day" is stored as days since 1 January of year 1, so it goes on across a new year.
	public static int Today(){
		return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
	}
	public void SetCheckDaily(bool check){
		checkDaily = check;
	}
	/// <summary>
	/// Gold per cycle day, indexed by dayReturn 0–6.
	/// </summary>
	int[] goldGift = {500,1000,1000,0,1000 , 2000 ,0} ;
    int sizeSale = 12;
    List<int> saleItem = new List<int>();
    void Start () {

        // A missing "Day" means first launch: it stamps today and starts the cycle at day 0.
        if (PlayerPrefs.GetInt("Day",0) == 0)
        {
            PlayerPrefs.SetInt("Day", Today());
            PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("DayReturn", 0);
            dayReturn = 0;
            // Players at level 1 or below never see the gift panel.
            if (PlayerPrefs.GetInt("Level", 0) <= 1)
                return;
        }
        else
        {
            dayReturn = PlayerPrefs.GetInt("DayReturn", 0);
            int allDayReturn = PlayerPrefs.GetInt("AllDayReturn", 0);
            if (PlayerPrefs.GetInt("Level", 0) <= 1)
                return;
            // A clock set back before the stored year or day shows nothing and changes nothing.
            if (System.DateTime.Now.Year < PlayerPrefs.GetInt("Year", 0))
                return;
            if (Today() <= PlayerPrefs.GetInt("Day", 0))
                return;
            if (PlayerPrefs.GetInt("Level", 0) <= 1)
                return;
            // The streak grows only when today is exactly one day after the stored day. Any longer
            // gap resets it to 0.
            if (Today() == PlayerPrefs.GetInt("Day",0) + 1)
                allDayReturn++;
            else
                allDayReturn = 0;
            // The cycle wraps from 6 back to 0, so after day 6 the next visit gives day 0's gift.
            if (dayReturn < 6)
                dayReturn++;
            else dayReturn = 0;
            PlayerPrefs.SetInt("DayReturn", dayReturn);
            // Stamped as shown, so a relaunch the same day does not advance the cycle again.
            PlayerPrefs.SetInt("Day", Today());
            PlayerPrefs.SetInt("ActiveDay", PlayerPrefs.GetInt("ActiveDay", 0) + 1);
            PlayerPrefs.SetInt("AllDayReturn", allDayReturn);


            SingletonGame<FBManager>.Instance.PutEventFB("AllDayReturn", allDayReturn);
            SingletonGame<FBManager>.Instance.PutEventFB("DayReturn", dayReturn);
            SingletonGame<FBManager>.Instance.PutEventFB("ActiveDay", PlayerPrefs.GetInt("ActiveDay"));
        }
        // Earlier days show as claimed, today's slot fades, and later slots are left as they are.
        for (int start = 0; start < 7; start++)
        {
            if (start < dayReturn)
            {
                listChange[start].ChangeImage(1);
            }
            if (start == dayReturn)
            {
                listChange[start].Fade();
            }
        }
        begin.PlaySound();
        transform.DOMoveY(0, 0.5f).SetEase(Ease.OutQuad);
        accept.OnClickButton += HandleAcceptButton;
        
    }
    void HandleAcceptButton()  {
        // Guards against a second click granting the gift twice.
        if (showDaily) return;
        showDaily = true;
        makeEnd.PlaySound();
        listChange[dayReturn].StopFade();
        listChange[dayReturn].ChangeImage(1);
        PlayerPrefs.SetInt("Day", Today());
		Singleton<GoldInapp>.Instance.UpdateGold (goldGift [dayReturn]);
		// Each cycle day adds its own item on top of the gold.
		switch (dayReturn) {
		case 0:
			PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
			break;
		case 1:
			ItemManager.numPower++;
			Singleton<ItemManager>.Instance.UpdateNumPower(false);
			break;
		case 2:
			ItemManager.numSuper++;
			Singleton<ItemManager>.Instance.UpdateNumSuper(false);
			break;
		case 3:
			PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
			ItemManager.numShield++;
			Singleton<ItemManager>.Instance.UpdateNumShield(false);
			break;
		case 4:
			ItemManager.numBoom++;
			Singleton<ItemManager>.Instance.UpdateNumBoom(false);
			break;
		case 5:
			PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
			break;
		case 6:
			PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
			ItemManager.numLife++;
			Singleton<ItemManager>.Instance.UpdateNumLife(false);
			break;
		}
        // The claimed state stays visible for 1.5 s before the panel slides away.
        Invoke("HiddenGift", 1.5f);
    }
    void HiddenGift() {
        // ShowSaleItem runs only once the panel has finished moving off screen.
        transform.DOMoveY(14, 0.5f).SetEase(Ease.OutQuad).OnComplete(ShowSaleItem);
	}
    public void ShowSaleItem() {
		Debug.Log ("=============================================");
		// Collects every index from 0 to 11 that checkSale allows, then stores one at random as
		// the sale item.
		for(int start = 0;start < sizeSale;start++){
			if(checkSale(start))
				saleItem.Add(start);
		}
		Debug.Log (saleItem [0] + "=============================================");
        int num = UnityEngine.Random.Range(0, saleItem.Count);
		Debug.Log (saleItem [num] + "=============================================");
        PlayerPrefs.SetInt("ItemSale", saleItem[num]);
        // The sale is stamped with the day of the year.
        PlayerPrefs.SetInt("TimeSale", System.DateTime.Now.DayOfYear);
        if(PlayerPrefs.GetInt("Level",0)> 1)
            Singleton<DialogSaleItem>.Instance.Show(PlayerPrefs.GetInt("ItemSale", 0), true);
    }
	/// <summary>
	/// Each owned ship or upgrade removes the sale indices listed under it; every other index is
	/// allowed.
	/// </summary>
	bool checkSale(int num){
        if(PlayerPrefs.GetInt("SpaceShip7",0) == 1)
        if (num == 0 || num == 2 || num == 9)
            return false;
        if (PlayerPrefs.GetInt("SpaceShip6", 0) == 1)
            if (num == 8 || num == 5)
                return false;
        if (PlayerPrefs.GetInt("SpaceShip5", 0) == 1)
            if (num == 6)
                return false;
        if (PlayerPrefs.GetInt("SpaceShip4", 0) == 1)
            if (num == 7)
                return false;
        if (PlayerPrefs.GetInt("x2Gold", 0) == 1)
            if (num == 10)
                return false;
        return true;
	}
	void Update () {
	
	}
}
