using UnityEngine;

/// <summary>
/// Holds the game paused after a revive until the player resumes.
/// </summary>
public class DialogPauseAds : Singleton<DialogPauseAds>
{
    public GameObject dialog;
    public bool checkShow;

    public void Show()
    {
        Time.timeScale = 0;
        ItemManager.isPause = true;
        dialog.SetActive(true);
        checkShow = true;
    }

    public void Hide()
    {
        dialog.SetActive(false);
        checkShow = false;
    }
}
