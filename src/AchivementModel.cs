using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AchivementModel.cs => dùng để show dữ liệu ra phần tử
/// </summary>
public class AchivementModel : MonoBehaviour
{
    public Text title;              // Title show popup
    public GameObject btnGet;           // Đây là nút show khi đạt mốc max của trạng thái đó [trạng thái sẽ là 0 => 6 result]
    public GameObject imgDone;          // Show màu vàng xác định đã kết thúc 1 achivement đó
    public Image percent;           // Show đang ở trạng thái nào [ Hoàn thành 100% thì hiện imgDone]
    public Text txtCrystal;         // Chỗ này dùng để show kim cương thưởng [thằng này kết hợp với nút get khi success sẽ show ra]
    public int crystal;             // Giá trị tạm thời để giữ lại
    private string idData;          // Giữ lại id để set ingame
    public Text txtMax;             // Hiện giá trị hiện tại trên giá trị tối đa
    public Text txtCurrent;         // Hiện giá trị hiện tại trên giá trị tối đa
    public GameObject[] listStar;       // Show ra trạng thái Achievement đã đạt cấp mấy [tối đa là 6]

    private bool success = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Hàm này dùng để click get Achivement
    /// </summary>
    public void ClickGetButton()
    {
        if (!success) return;         // Tránh trường hợp chưa đủ điều kiện ăn thành tựu mà click
        string claimed = title.text;  // The refresh below shows the next tier's title.
        GameObject.Find("SoundGetCoinDaily").GetComponent<SoundFollow>().PlaySound();
        btnGet.GetComponent<ImageChange>().ChangeImageUI(0);
        // This completes the pulse tween started in SetUpData before the row is refreshed, so the
        // button stops pulsing.
        btnGet.transform.DOKill(true);                                                      // Off tween
        // Claims one tier. The key holds the claimed-tier count that the controller uses to pick
        // the next row.
        PlayerPrefs.SetInt(idData, PlayerPrefs.GetInt(idData) + 1);                         // Cập nhật dữ liệu trạng thái
        PlayerPrefs.SetInt("TotalCrystal", PlayerPrefs.GetInt("TotalCrystal") + crystal);   // Cộng tiền cho người chơi
        // This rewrites every row, this one included, with its next tier, and sets success and
        // crystal again from it.
        Singleton<AchivementController>.Instance.UpdateData();                              // Cap nhật lại dữ liệu

        Debug.Log(idData + "----EndCheck");

        // ------------------------------------------------------------------------
        // put fb
        var parameters = new Dictionary<string, object>();
        // The event carries the title of the tier just claimed.
        parameters["fb_description"] = claimed;
        SingletonGame<FBManager>.Instance.PutEventFB (AppEventName.UnlockedAchievement, 1, parameters);
        // end fb
        // ---------------------------------
    }

    /// <summary>
    /// Hàm này dùng để lấy id của AchivementModel gửi thông tin cho AchivementNotiController
    /// </summary>
    /// <returns></returns>
    public string GetId()
    {
        return idData;
    }

    /// <summary>
    /// Hàm này dùng để lấy title để hiển thị thông tin
    /// </summary>
    /// <returns></returns>
    public string GetTitle()
    {
        return title.text;
    }

    /// <summary>
    /// Hàm này dùng để set up một Achivement đã đạt Max
    /// </summary>
    public void SetUpFull(string title, int max)
    {
        Debug.Log("==========Crystal========" + PlayerPrefs.GetInt("TotalCrystal"));
        // A finished achievement has no reward left to show.
        this.txtCrystal.text = string.Empty;
        this.title.text = title;
        percent.fillAmount = 1;
        this.txtCurrent.text = max + (string.Empty);
        this.txtMax.text = "/ " + max;
        this.imgDone.SetActive(true);
        btnGet.SetActive(false);
        // This assumes listStar has at least six entries.
        for (int i = 0; i < 6; i++)
        {
            listStar[i].SetActive(true);
            GetComponent<ImageChange>().ChangeImageUI(i);
        }
    }

    /// <summary>
    /// Hàm này dùng để set up tất cả các giá trị của mỗi thành tựu
    /// </summary>
    /// <param name="title"></param>
    public void SetUpData(string id, int crystal, string title, int percentFinish, int max, int coutStar, bool success)
    {
        this.crystal = crystal;
        this.txtCrystal.text = crystal + (string.Empty);
        this.title.text = title;
        this.idData = id;
        // Boss achievements pass negative progress, which is shown as 0.
        if (percentFinish < 0) percentFinish = 0;
        // For example, 30 of 100 gives 0.3. A max of 0 yields a non-finite float rather than an
        // exception.
        percent.fillAmount = percentFinish * 1f / (max * 1f);        // Giá trị Max sẽ được cho vào
        this.txtMax.text = "/ " + max;
        this.txtCurrent.text = percentFinish + (string.Empty);
        // Lights only the first coutStar stars; nothing here switches stars off.
        for (int i = 0; i < coutStar; i++)
        {
            listStar[i].SetActive(true);
            GetComponent<ImageChange>().ChangeImageUI(i);
        }
        this.success = success;
        if (success)
        {
            btnGet.GetComponent<ImageChange>().ChangeImageUI(1);
            // 1000 yoyo loops of 0.7 s keep the button pulsing until ClickGetButton kills the
            // tween.
            btnGet.transform.DOScale(1.2f, 0.7f).SetLoops(1000, LoopType.Yoyo);        // Nhấp nháy khi đã đạt tới mục thở.
            // A met tier shows as full and displays max even when progress is higher.
            percent.fillAmount = 1;
            this.txtCurrent.text = max + (string.Empty);
        }
        else btnGet.GetComponent<ImageChange>().ChangeImageUI(0);
    }
}
