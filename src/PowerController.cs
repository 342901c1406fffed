using UnityEngine;

/// <summary>
/// Shows the player's power.
/// </summary>
public class PowerController : Singleton<PowerController>
{
    public void UpdateText()
    {
        GetComponent<TextMesh>().text = Singleton<GameManager>.Instance.GetLevelBullPlayer() + "";
    }
}
