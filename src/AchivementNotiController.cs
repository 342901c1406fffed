using System;
using UnityEngine;

public class AchivementNotiController : MonoBehaviour
{
    public GameObject noti;         // Gameobject này dùng để để hiển thị khi có thành tựu hoàn thành

	// Use this for initialization
	void Start ()
    {
        // On noti của cái mình muốn trước
        object[] numMax = Singleton<AchivermentManager>.Instance.GetNumMax().ToArray();
        int[] datas = Singleton<AchivermentManager>.Instance.DataPerform();
        object[] idsAchivement = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        // Fixed at 14, the length of DataPerform's array, so the table must hold at least 14 × 6
        // rows.
        for (int x = 0; x < 14; x++)
        {
            int pos = PlayerPrefs.GetInt(idsAchivement[x * 6].ToString(), 0);
            // A value of 6 means every tier is claimed, so nothing can be waiting.
            if (pos < 6)
            {
                int max = Convert.ToInt32(numMax[x * 6 + pos]);
                bool success = false;
                // This is the same tier test as AchivementController.UpdateData, and the two must
                // change together.
                if (datas[x] >= max)
                {
                    success = true;
                }
                else if (datas[x] <= -1)
                {
                    // Boss max = 1 lv 3 2 1 => số 1, 2, 3, 4 viết tắt kill boss lv1 hiện tại chưa đạt dc star nào, 2 may, 3 bạc, 4 vàng
                    // ví dụ user đánh boss star của lv1 3 star => perform -> -3 => -3 * -1 = 3 => star để check đã hoàn thành thành tựu này
                    int starBoss = PlayerPrefs.GetInt("StarBoss" + (max * 4), 0);
                    if (starBoss >= (datas[x] * -1))
                    {
                        success = true;
                    }
                }
                if (success)
                {
                    // One claimable tier is enough. The badge is only switched on here, never off.
                    noti.SetActive(true);
                    return;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}
}
