using System;
using UnityEngine;

/// <summary>
/// File AchivementController.cs này dùng để cập nhật dữ liệu cho bảng AchivementContainer, đồng thời kiểm tra xem có thành tựu đạt được Max để chuyển số star qua cho nó render
/// Do mỗi Achivement có 6 khung => vì vậy có thể db dữ liệu ra => chỉnh sửa lại cho nó
/// </summary>
public class AchivementController : Singleton<AchivementController>
{
    /// <summary>
    /// One entry per achievement, in table order; it must hold at least ids.Length / 6 models.
    /// </summary>
    public AchivementModel[] listAchivement;

    private object[] ids;       // Để lưu lại tên id lên database

    private object[] crystal;       // Để lưu lại crystal
    private object[] titles;        // Lưu lại các content để show ra từng thành tựu
    private object[] maxNum;        // Giá trị max mà thành tựu cần đến
    private int[] perform;      // Giá trị hiện tại mà user đạt đc

    // Use this for initialization
    void Awake()
    {
        // Lấy dữ liệu bên AchivermentManager qua 
        crystal = Singleton<AchivermentManager>.Instance.GetGoldSuccess().ToArray();
        titles = Singleton<AchivermentManager>.Instance.GetContent().ToArray();
        ids = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        maxNum = Singleton<AchivermentManager>.Instance.GetNumMax().ToArray();
        // These are copies taken once here, and DataPerform builds a fresh array, so later changes
        // to the manager's counters show only after Awake runs again.
        perform = Singleton<AchivermentManager>.Instance.DataPerform();
        UpdateData();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hàm này dùng để cập nhật giá trị cho mỗi thành tựu
    /// </summary>
    public void UpdateData()
    {
        // Each achievement spans six table rows, one per star tier, so 84 rows give 14
        // achievements.
        int lenAchivement = ids.Length / 6;
        Debug.Log(lenAchivement);
        for (int i = 0; i < lenAchivement; i++)
        {
            // The stored value is the number of tiers already claimed, 0 to 6, and it selects row
            // i * 6 + coutStar for the next tier.
            int coutStar = PlayerPrefs.GetInt(ids[i * 6].ToString(), 0);                  // Lưu tiến độ ra dữ liệu xem check tới Star thứ mấy => star bắt đầu từ 0 
            // When all six are claimed there is no next row, so the last tier's row (i * 6 + 5)
            // supplies the text.
            if (coutStar == 6)
            {
                // Full star; Set nội dung lại ở start
                listAchivement[i].SetUpFull(titles[i * 6 + coutStar - 1].ToString(), Convert.ToInt32(maxNum[i * 6 + coutStar - 1]));
            }
            else
            {
                // Return giá trị cho mình
                int max = Convert.ToInt32(maxNum[i * 6 + coutStar]);                            // Giá trị qua để kiểm tra xem đã thỏa điều kiện Star được x1 crystal chưa
                bool success = false;
                // perform[i] belongs to achievement i, so DataPerform's order must follow the
                // table's six-row blocks.
                if (perform[i] >= max)
                {
                    success = true;
                }
                else if (perform[i] <= -1)
                {
                    // Boss max = 1 lv 3 2 1 => số 1, 2, 3, 4 viết tắt kill boss lv1 hiện tại chưa đạt dc star nào, 2 may, 3 bạc, 4 vàng
                    // ví dụ user đánh boss star của lv1 3 star => perform -> -3 => -3 * -1 = 3 => star để check đã hoàn thành thành tựu này
                    int starBoss = PlayerPrefs.GetInt("StarBoss" + (max * 4), 0);
                    // Negative progress marks a boss achievement. The tier's max picks the key, so
                    // max 2 reads "StarBoss8", and the tier is met once that value reaches
                    // -perform[i], for example 3 for -3.
                    if (starBoss >= (perform[i] * -1))
                    {
                        success = true;
                    }
                }
                // The tier index doubles as the number of stars the model lights.
                listAchivement[i].SetUpData(ids[i * 6].ToString(), int.Parse(crystal[i * 6 + coutStar].ToString()), titles[i * 6 + coutStar].ToString(), perform[i], max, coutStar, success);
            }
        }
    }
}
