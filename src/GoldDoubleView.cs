/*
 * Animates a gold figure doubling. An effect grows, moves to the text and shrinks; then Update
 * counts the number up over 1.5 seconds and snaps it to exactly twice the start.
 */
using UnityEngine;
using DG.Tweening;

public class GoldDoubleView : Singleton<GoldDoubleView>
{
    float gold;
    int goldTmp;
    float sec;
    bool run;
    public Transform effX2Gold;
    TextMesh textGold;

    // Use this for initialization
    void OnEnable()
    {
        textGold = GetComponent<TextMesh>();
        // With x2Gold on, the count starts from half of goldMake. A goldMake of 200 shows as 100
        // and ends at 200.
        if (PlayerPrefs.GetInt("x2Gold") == 1)
        {
            textGold.text = GameManager.goldMake / 2 + "";
            goldTmp = GameManager.goldMake / 2;
            gold = goldTmp;
            X2Gold();
        }
        else
        {
            textGold.text = GameManager.goldMake + "";
        }
        
    }
    public void RunDouble()
    {
        goldTmp =  GameManager.goldMake;
        gold = goldTmp;
        X2Gold();
    }
    void X2Gold()
    {
        effX2Gold.gameObject.SetActive(true);
        effX2Gold.DOScale(Vector3.one * 3.5f, 1.5f).OnComplete(X2Gold2);
    }
    void X2Gold2()
    {
        effX2Gold.DOLocalMove(transform.localPosition, 1.5f);
        effX2Gold.DOScale(Vector3.zero, 1.5f).OnComplete(X2Done);
    }
    void X2Done()
    {
        run = true;
        sec = 0;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (run)
        {
            sec += Time.deltaTime;
            // Adding goldTmp / 1.5 per second for 1.5 seconds adds about goldTmp, so the text ends
            // near double before the exact value is set.
            gold += Time.deltaTime * (goldTmp / 1.5f);
            textGold.text = (int)gold + "";
            if(sec >= 1.5f)
            {
                goldTmp = 2 * goldTmp;
                textGold.text = goldTmp + "";
                run = false;
            }
        }
    }
}
