using UnityEngine;

/// <summary>
/// Item stock, control settings, boss unlocks and match state, shared through statics.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    // Items switched on for the next game.
    public static bool life, powerUp, superPower, activeBoom, activeInvi;
    // Stock of each item.
    public static int numLife, numPower, numSuper, numBoom, numShield;
    public static bool isPause;
    public static int startShip;
    public static bool statusFirstGame;
    public static bool checkDrop;
    public static int lvBoss, lvBossSee;
    public static bool isDrag = true;
    public static int positionDrag;
    public const int positionsDrag = 3;
    public static bool loadSuccess, peerLoadSuccess;
    public static int goldMulti;

    // Awake, so that every Start of the scene sees the saved settings.
    void Awake()
    {
        UpdateNumLife(true);
        UpdateNumPower(true);
        UpdateNumSuper(true);
        UpdateNumBoom(true);
        UpdateNumShield(true);
        isDrag = PlayerPrefs.GetInt("Drag", 1) == 1;
        positionDrag = PlayerPrefs.GetInt("PositionDrag", 0);
        UpdateValueBoss();
    }

    // Reads the stock back when read is true, else saves it.
    int Stock(string key, int value, bool read)
    {
        if (read) return PlayerPrefs.GetInt(key, 0);
        PlayerPrefs.SetInt(key, value);
        return value;
    }

    public void UpdateNumLife(bool read) { numLife = Stock("NumLife", numLife, read); }
    public void UpdateNumPower(bool read) { numPower = Stock("NumPower", numPower, read); }
    public void UpdateNumSuper(bool read) { numSuper = Stock("NumSuper", numSuper, read); }
    public void UpdateNumBoom(bool read) { numBoom = Stock("NumBoom", numBoom, read); }
    public void UpdateNumShield(bool read) { numShield = Stock("NumShield", numShield, read); }

    public void ChangeDrag()
    {
        isDrag = !isDrag;
        PlayerPrefs.SetInt("Drag", isDrag ? 1 : 0);
    }

    public void ChangePositionDrag()
    {
        positionDrag = (positionDrag + 1) % positionsDrag;
        PlayerPrefs.SetInt("PositionDrag", positionDrag);
    }

    public void UpdateValueBoss()
    {
        lvBoss = PlayerPrefs.GetInt("LevelBoss", 0);
        lvBossSee = PlayerPrefs.GetInt("LevelBossSee", 0);
    }

    public int GetWL(bool win)
    {
        return PlayerPrefs.GetInt(win ? "WinMulti" : "LoseMulti", 0);
    }
}
