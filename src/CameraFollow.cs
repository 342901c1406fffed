/*
 * Prepares each scene's camera and save data. It fixes a 9:16 aspect, restarts time, wipes
 * PlayerPrefs on first launch or when resetData is ticked, and once grants seven LimitPower flags
 * to players already past level 3. F5 wipes data at runtime, and ShakeCamera shakes the camera.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{

    public bool resetData;

    // Use this for initialization
    void Start()
    {
        Camera.main.aspect = 0.5625f;
        Time.timeScale = 1;
        // Begin is 0 only before ResetAllData has ever run, because the wipe always writes Begin
        // back as 1.
        if (PlayerPrefs.GetInt("Begin", 0) == 0 || resetData)
            ResetAllData();
        // This runs once per save. Someone at level 5 gets the flags, while someone at level 2
        // only has NewGame set below and gets nothing on reaching level 4 later.
        if (PlayerPrefs.GetInt("NewGame", 0) == 0 && PlayerPrefs.GetInt("Level") > 3)
        {
            PlayerPrefs.SetInt("NewGame", 1);
            PlayerPrefs.SetInt("LimitPower1", 1);
            PlayerPrefs.SetInt("LimitPower2", 1);
            PlayerPrefs.SetInt("LimitPower3", 1);
            PlayerPrefs.SetInt("LimitPower4", 1);
            PlayerPrefs.SetInt("LimitPower5", 1);
            PlayerPrefs.SetInt("LimitPower6", 1);
            PlayerPrefs.SetInt("LimitPower7", 1);
        }
        if (PlayerPrefs.GetInt("NewGame", 0) == 0)
            PlayerPrefs.SetInt("NewGame", 1);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.F5))
            ResetAllData();
    }

    public void ShakeCamera()
    {
        // Shakes for 1 second with strength 0.5, vibrato 10 and randomness 90, without snapping to
        // whole units.
        transform.DOShakePosition(1, 0.5f, 10, 90, false);
    }

   private void ResetAllData()
   {
       PlayerPrefs.DeleteAll();
       PlayerPrefs.SetInt("Begin", 1);
   }
}
