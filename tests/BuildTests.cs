/*
 * xUnit tests that drive startup, the camera, the gold counter, text encoding and scene
 * persistence through the EngineTest host. Each test builds the objects it needs with Add or
 * MainCamera, advances simulated time with Run, and then checks PlayerPrefs, transforms or
 * displayed text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BuildTests : EngineTest
{
    /// <summary>
    /// Builds a camera tagged MainCamera with CameraFollow attached; starting it is enough to
    /// trigger the first-launch and F5 handling tested below.
    /// </summary>
    static CameraFollow MainCamera()
    {
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        return camera.gameObject.AddComponent<CameraFollow>();
    }

    [Fact]
    public void FirstLaunchWipesOnceAndUnlocksLimitPowerPastLevelThree()
    {
        // Gold set before the first start must be wiped to 0, and Begin is set to 1 so the wipe
        // does not repeat.
        PlayerPrefs.SetInt("Gold", 500);
        MainCamera();
        Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("Begin"));
        Assert.Equal(0, PlayerPrefs.GetInt("LimitPower1"));

        // Begin is already 1, so Gold survives this start; Level 4 is past three, so LimitPower1
        // through LimitPower7 all become 1.
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("NewGame", 0);
        PlayerPrefs.SetInt("Gold", 500);
        MainCamera();
        Run(0.1f);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        for (int i = 1; i <= 7; i++) Assert.Equal(1, PlayerPrefs.GetInt("LimitPower" + i));
    }

    [Fact]
    public void F5WipesSavedData()
    {
        MainCamera();
        Run(0.1f);
        PlayerPrefs.SetInt("Gold", 300);
        // A release of F5 with no press is enough to wipe; afterwards Begin is 1 again.
        Host.ReleaseKey(KeyCode.F5);
        Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("Begin"));
    }

    [Fact]
    public void BossKillShakesTheCameraAndItSettlesBack()
    {
        var camera = MainCamera();
        Run(0.1f);
        camera.ShakeCamera();
        // At 0.3 s the shake has moved the camera off the origin; a second later it is back
        // exactly at zero.
        Run(0.3f);
        Assert.NotEqual(Vector3.zero, camera.transform.position);
        Run(1);
        Assert.Equal(Vector3.zero, camera.transform.position);
    }

    [Fact]
    public void GoldIsShownAddedSpentFlooredAndRolled()
    {
        var gold = Gold(250);
        Run(0.1f);
        Assert.Equal("250", gold.txtMesh.text);

        // The new value rolls in, so at 0.1 s the text is still mid-roll and reads 350 only after
        // 0.6 s in all.
        gold.UpdateGold(100);
        Run(0.1f);
        Assert.NotEqual("350", gold.txtMesh.text);
        Run(0.5f);
        Assert.Equal("350", gold.txtMesh.text);
        Assert.True(gold.CheckGold(350));
        Assert.False(gold.CheckGold(351));

        // Spending 1000 from 350 floors at 0, both in PlayerPrefs and on screen.
        gold.UpdateGold(-1000);
        Run(0.6f);
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("0", gold.txtMesh.text);
    }

    [Fact]
    public void InLevelGoldSlidesAwayWhenPlayStopsAndBack()
    {
        var gold = Gold(0);
        // With inGame set, the counter slides to y = -2 when state leaves Playing and back to 0
        // when play resumes, each within 0.6 s.
        gold.inGame = true;
        Run(0.1f);
        GameManager.state = GameManager.State.GameOver;
        Run(0.6f);
        Assert.Equal(-2, gold.transform.position.y, 3);
        GameManager.state = GameManager.State.Playing;
        Run(0.6f);
        Assert.Equal(0, gold.transform.position.y, 3);
    }

    [Fact]
    public void TextSurvivesEncodeAndDecode()
    {
        string saved = EncryptManager.encode("wave 12, score 3400");
        Assert.NotEqual("wave 12, score 3400", saved);
        Assert.Equal("wave 12, score 3400", EncryptManager.decode(saved));
        Assert.Equal("yes", EncryptManager.decode(EncryptManager.encode("yes")));
    }

    [Fact]
    public void KeptObjectOutlivesSceneLoadWhileOthersGo()
    {
        // The plain GameObject is destroyed by the load, which Unity's overloaded == reports as
        // null; only the DontDesTroyObject remains.
        var kept = Add<DontDesTroyObject>();
        var other = new GameObject("Other");
        Run(0.1f);
        SceneManager.LoadScene("Home");
        Run(0.1f);
        Assert.Equal("Home", Host.scene);
        Assert.True(kept != null);
        Assert.True(other == null);
    }
}
