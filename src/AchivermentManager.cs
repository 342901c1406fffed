using System;
using System.Collections;
using UnityEngine;

public class AchivermentManager : Singleton<AchivermentManager>
{
    /// <summary>
    /// Tab-separated table with one line per tier and six consecutive lines per achievement.
    /// </summary>
    public TextAsset data;
    public static int levelPassCampaignMode;      // Số level đã chinh phục trong chế độ campaign // có 0 level
    public static int timesVictoryCampaign;       // Số lần chiến thắng   trong chế độ campaign
    public static int timesPlayEndless;           // Số lần chơi chế độ endless
    public static int timesPlayPVP;               // Số lần chơi pv      
    public static int timesKillboss;              // Số lần kill boss
    public static int maxWavePassEndless;         // Wave max đạt được trong chế độ endless
    public static int timesPassWaveCampaign;      // Số lần qua 20 wave trong chế độ campaign
    public static int coutChickenKill;            // Số chicken trứng giết đc
    public static int coutBossKill;               // Số boss kill (nhưng chỉ lưu 1 lần đánh = 1)
    public static int coutBoosterUse;             // Số lần sử dụng booster
    public static int timesUpgradeSpaceship;      // Số lần nâng cấp tàu (coi như nâng được 1 cấp trong một skill/part cũng tính là 1)
    public static int timesRollLuckySpin;                // Số lần đụng vòng quay lucky spin

    // Content
    public ArrayList listContent = new ArrayList(); // Lưu danh sách content show lên thành tựu
    // Các giá trị thành tựu
    public ArrayList goldMake = new ArrayList();    // Lưu danh sách level thưởng cho từng trạng thái của thành tựu (vd thành tựu a có 7 trạng thái => 7 giá trị)
    // Key data
    public ArrayList idsAchivement = new ArrayList();   // Danh sách key để lưu ngoài database, nhằm tránh trường hợp trùng lặp với key khác
    // Luồng kiểm tra đạt điểm
    public ArrayList checkNum = new ArrayList();        // Kiểm tra đạt các điểm để đánh dấu thành tựu đó đã hoàn thành (vd update user đạt 10 boss, giá trị cột 6 = 1000 khi tăng max lên dần dần )
    // Use this for initialization
    void Start()
    {
        // LoadData appends without clearing, so each call adds another full copy of the table.
        LoadData();
    }

    void Test()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hàm này dùng để tải dữ liệu lên từ các thành tựu
    /// </summary>
    public void LoadData()
    {
        
        // The stored "Level" is one above the levels passed. A new player defaults to 1, which
        // gives 0, and UpdateData writes it back plus one.
        levelPassCampaignMode = PlayerPrefs.GetInt("Level", 1) - 1;
        timesVictoryCampaign = PlayerPrefs.GetInt("timesVictoryCampaign");
        timesPlayEndless = PlayerPrefs.GetInt("timesPlayEndless");
        timesPlayPVP = PlayerPrefs.GetInt("timesPlayPVP");
        timesKillboss = PlayerPrefs.GetInt("timesKillboss");
        maxWavePassEndless = PlayerPrefs.GetInt("maxWavePassEndless");
        timesPassWaveCampaign = PlayerPrefs.GetInt("timesPassWaveCampaign");
        coutChickenKill = PlayerPrefs.GetInt("coutChickenKill");
        coutBoosterUse = PlayerPrefs.GetInt("coutBoosterUse");
        timesUpgradeSpaceship = PlayerPrefs.GetInt("timesUpgradeSpaceship");
        timesRollLuckySpin = PlayerPrefs.GetInt("timesRollLuckySpin");

        string content = data.text;
        // Each line, including an empty one after a final newline, needs at least three
        // tab-separated fields, or the indexing below throws.
        string[] parseRow = content.Split('\n');
        for (int i = 0; i < parseRow.Length; i++)
        {
            // Column 0 is the title, column 1 the crystal reward, and column 2 the tier target.
            string[] rowDetail = parseRow[i].Split('\t');

            // Add list
            // Content
            listContent.Add(rowDetail[0]);
            // Gold Make
            goldMake.Add(rowDetail[1]);
            // Ids Achivement
            idsAchivement.Add("Archiverment" + i / 6);  // Của row đầu, cách 6 ơ sẽ ăn 1 achivement
            // Check max num
            checkNum.Add(rowDetail[2]);
        }
    }

    /// <summary>
    /// Hàm này dùng để lấy nội dung show lên UI
    /// </summary>
    /// <returns></returns>
    public ArrayList GetContent()
    {
        return listContent;
    }

    /// <summary>
    /// Hàm này dùng để lấy giá trị tiền thưởng khi đạt được cấp
    /// </summary>
    /// <returns></returns>
    public ArrayList GetGoldSuccess()
    {
        return goldMake;
    }

    /// <summary>
    /// Hàm này dùng để lấy các ids của game
    /// </summary>
    /// <returns></returns>
    public ArrayList GetIds()
    {
        return idsAchivement;
    }

    /// <summary>
    /// Hàm này dùng để lấy nội dung giá trị cần max
    /// </summary>
    /// <returns></returns>
    public ArrayList GetNumMax()
    {
        return checkNum;
    }

    /// <summary>
    /// Hàm này dùng để trả về những biến để check xem đã đạt đc cấp achivement đó chưa
    /// </summary>
    /// <returns>0 - levelPassCampaignMode => 13 - timesRollLuckySpin</returns>
    public int[] DataPerform()
    {
        // Index i is achievement i, matching the table's row blocks. Entries 1 to 3 are fixed
        // negatives, so those achievements are judged by a StarBoss value of at least 1, 2 or 3
        // rather than by a counter.
        int[] datas = { levelPassCampaignMode, -1, -2, -3, timesVictoryCampaign, timesPlayEndless,
            timesPlayPVP, maxWavePassEndless, timesPassWaveCampaign, coutChickenKill, timesKillboss, coutBoosterUse, timesUpgradeSpaceship, timesRollLuckySpin };
        return datas;
    }

    /// <summary>
    /// Hàm này dùng để lưu lại dữ liệu của các biến
    /// </summary>
    public void UpdateData()
    {
        // This must use the same keys as LoadData; counters changed elsewhere are kept only when
        // this runs.
        PlayerPrefs.SetInt("Level", levelPassCampaignMode + 1);
        PlayerPrefs.SetInt("timesVictoryCampaign", timesVictoryCampaign);
        PlayerPrefs.SetInt("timesPlayEndless", timesPlayEndless);
        PlayerPrefs.SetInt("timesPlayPVP", timesPlayPVP);
        PlayerPrefs.SetInt("timesKillboss", timesKillboss);
        PlayerPrefs.SetInt("maxWavePassEndless", maxWavePassEndless);
        PlayerPrefs.SetInt("timesPassWaveCampaign", timesPassWaveCampaign);
        PlayerPrefs.SetInt("coutChickenKill", coutChickenKill);
        PlayerPrefs.SetInt("coutBoosterUse", coutBoosterUse);
        PlayerPrefs.SetInt("timesUpgradeSpaceship", timesUpgradeSpaceship);
        PlayerPrefs.SetInt("timesRollLuckySpin", timesRollLuckySpin);
    }

    public void UpdatePercent()
    {
        
    }

    public void SyncData()
    {
    }
}
