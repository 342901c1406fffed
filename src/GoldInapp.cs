using UnityEngine;
using DG.Tweening;

public class GoldInapp : Singleton<GoldInapp>
{
    public TextMesh txtMesh;
    public static int gold;

    public bool inGame;
    bool move;
    // The resting height, so the slide ends at the same place even if it turns back mid-tween.
    float startY;
    // Use this for initialization
    void Start()
    {
        startY = transform.position.y;
        UpdateTxtGold();
    }

    // Update is called once per frame
    void Update()
    {
        if (inGame)
        {
            // In-game, the gold display slides down by 2 units whenever play stops and back up
            // when it resumes; move prevents stacking tweens.
            if (GameManager.state != GameManager.State.Playing && move == false && GameManager.state != GameManager.State.StartGame)
            {
                move = true;
                transform.DOMoveY(startY - 2f, 0.5f).SetEase(Ease.InQuad);
            }
            if (GameManager.state == GameManager.State.Playing && move == true)
            {
                move = false;
                transform.DOMoveY(startY, 0.5f).SetEase(Ease.OutQuad);
            }
        }
        
    }
    public void UpdateTxtGold(bool roll = false, int up = 0)
    {
        gold = PlayerPrefs.GetInt("Gold", 0);
        if (roll)
        {
            // Rolls from the old balance to the new one.
            GetComponent<RollNumber>().Roll(gold - up, gold, 0.5f);
        }
        else if (txtMesh != null)
        {
            txtMesh.text = gold + "";
        }
    }
    public void UpdateGold(int up)
    {
        int old = PlayerPrefs.GetInt("Gold" , 0);
        gold = old + up;
        // Balance never goes below zero, even for a large negative change.
        if(gold <= 0)
        {
            gold = 0;
        }
        PlayerPrefs.SetInt("Gold" , gold);
        // The change actually made, so a clamped one still rolls from the old balance.
        UpdateTxtGold(true, gold - old);
    }
    public void ShowGoldUp(int up)
    {
        gold = PlayerPrefs.GetInt("Gold", 0);
        gold += up;
        if (gold <= 0)
        {
            gold = 0;
        }
        PlayerPrefs.SetInt("Gold", gold);
        if(GameManager.state == GameManager.State.WinMulti)
        {
            // On a multi win the shown amount leaves out the doubled stake, though the full amount
            // is saved.
            txtMesh.text = (up - ItemManager.goldMulti*2) + "";
        }
        else
        {
            txtMesh.text = up + "";
        }
        
    }
    public bool CheckGold(int coutCheck)
    {
        // Compares against the cached static balance, which is refreshed only by the methods
        // above.
        if (gold >= coutCheck)
        {
            return true;
        }
        return false;
    }


}
