/*
 * Drives the achievement screen, its home badge and its saved counters against the data file
 * Achivement.txt. Each test writes saved progress to PlayerPrefs, builds the manager and the
 * objects a scene would hold, then checks the texts, sprites, crystals and saved tiers that
 * result. Images carry an ImageChange whose sprites are named sprite0, sprite1 and so on, so a
 * sprite's name tells which one is shown: on the Get button, sprite1 appears where a tier is met
 * and sprite0 where it is not.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : EngineTest
{
    static void Manager()
    {
        var manager = Add<AchivermentManager>();
        // The file is read from src/Data under the test output folder, so it has to be copied
        // there with the build; the short run afterwards lets a frame pass before anything reads
        // the manager.
        manager.data = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "src", "Data", "Achivement.txt")));
        Run(0.1f);
    }

    static GameObject UiImages(string name, int count)
    {
        var go = new GameObject(name);
        go.AddComponent<Image>();
        go.AddComponent<ImageChange>().sprites = Enumerable.Range(0, count).Select(i => new Sprite { name = "sprite" + i }).ToArray();
        return go;
    }

    static AchivementModel Model(int i)
    {
        var model = UiImages("Row" + i, 6).AddComponent<AchivementModel>();
        model.title = Add<Text>("Title");
        model.txtCrystal = Add<Text>("Crystal");
        model.txtMax = Add<Text>("Max");
        model.txtCurrent = Add<Text>("Current");
        model.percent = Add<Image>("Percent");
        model.btnGet = UiImages("Get", 2);
        // The Done mark and the stars start hidden, so activeSelf later shows only what the row
        // itself turned on.
        model.imgDone = new GameObject("Done");
        model.imgDone.SetActive(false);
        model.listStar = Enumerable.Range(0, 6).Select(s => new GameObject("Star" + s)).ToArray();
        foreach (var star in model.listStar) star.SetActive(false);
        return model;
    }

    // The screen as a scene load builds it: fields wired before the controller wakes.
    static AchivementModel[] Screen()
    {
        Manager();
        // The AudioSource stub logs Play with its object's name, which is how the claim test sees
        // this sound.
        Add<AudioSource>("SoundGetCoinDaily").gameObject.AddComponent<SoundFollow>();
        var screen = new GameObject("Achivements");
        // The screen stays inactive until the rows are assigned: AddComponent on an active object
        // wakes the controller at once, before listAchivement is set.
        screen.SetActive(false);
        var controller = screen.AddComponent<AchivementController>();
        controller.listAchivement = Enumerable.Range(0, 14).Select(Model).ToArray();
        screen.SetActive(true);
        return controller.listAchivement;
    }

    [Fact]
    public void ScreenShowsEachRowsTierProgressAndClaimButton()
    {
        // Level 11 meets the first tier of 5, and the count shown stops at that tier's max; 4 of
        // 10 campaign wins fill 4 / 10 = 0.4 and leave the button on sprite0.
        PlayerPrefs.SetInt("Level", 11);
        PlayerPrefs.SetInt("timesVictoryCampaign", 4);
        var rows = Screen();
        Assert.Equal("Pass 5 campaign levels", rows[0].title.text);
        Assert.Equal("5", rows[0].txtCurrent.text);
        Assert.Equal("/ 5", rows[0].txtMax.text);
        Assert.Equal("sprite1", rows[0].btnGet.GetComponent<Image>().sprite.name);
        Assert.Equal("Win 10 campaign games", rows[4].title.text);
        Assert.Equal("4", rows[4].txtCurrent.text);
        Assert.Equal(0.4f, rows[4].percent.fillAmount, 3);
        Assert.Equal("sprite0", rows[4].btnGet.GetComponent<Image>().sprite.name);
        Assert.Equal("5", rows[4].txtCrystal.text);
    }

    [Fact]
    public void MetTierIsClaimedForCrystalsAndRowMovesOn()
    {
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Level", 11);
        var rows = Screen();
        rows[4].ClickGetButton();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCrystal"));

        // The first claim pays 5, saves 1 under Archiverment0 and moves the row to 10 levels,
        // which Level 11 also meets, so the next claim adds 10 for 15; the one after that finds
        // its tier unmet and adds nothing.
        rows[0].ClickGetButton();
        Assert.Equal(5, PlayerPrefs.GetInt("TotalCrystal"));
        Assert.Equal(1, PlayerPrefs.GetInt("Archiverment0"));
        Assert.Equal("Pass 10 campaign levels", rows[0].title.text);
        Assert.True(rows[0].listStar[0].activeSelf);
        Assert.True(Logged("AudioSource.Play SoundGetCoinDaily"));
        Assert.True(Logged("FBManager.PutEventFB fb_mobile_achievement_unlocked"));
        rows[0].ClickGetButton();
        Assert.Equal(15, PlayerPrefs.GetInt("TotalCrystal"));
        rows[0].ClickGetButton();
        Assert.Equal(15, PlayerPrefs.GetInt("TotalCrystal"));
    }

    [Fact]
    public void SixthClaimShowsTheRowFull()
    {
        PlayerPrefs.SetInt("Level", 61);
        // With five tiers already claimed and Level 61 past 60, the last claim pays 50 and the row
        // takes its finished look.
        PlayerPrefs.SetInt("Archiverment0", 5);
        var rows = Screen();
        rows[0].ClickGetButton();
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCrystal"));
        Assert.True(rows[0].imgDone.activeSelf);
        Assert.False(rows[0].btnGet.activeSelf);
        Assert.Equal("Pass 60 campaign levels", rows[0].title.text);
        Assert.True(rows[0].listStar.All(s => s.activeSelf));
    }

    [Fact]
    public void BossAchievementIsMetByTheBossStoredStars()
    {
        // Two stars stored under StarBoss4 meet the one-star and two-star rows but not the row
        // after them.
        PlayerPrefs.SetInt("StarBoss4", 2);
        var rows = Screen();
        Assert.Equal("Get 1 star on boss 1", rows[1].title.text);
        Assert.Equal("sprite1", rows[1].btnGet.GetComponent<Image>().sprite.name);
        Assert.Equal("sprite1", rows[2].btnGet.GetComponent<Image>().sprite.name);
        Assert.Equal("sprite0", rows[3].btnGet.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void HomeBadgeShowsOnlyWhenATierCanBeClaimed()
    {
        Manager();
        var badge = new GameObject("Badge");
        badge.SetActive(false);
        // A new controller is added for each state, and the badge is read after a frame has run.
        Add<AchivementNotiController>().noti = badge;
        Run(0.1f);
        Assert.False(badge.activeSelf);

        AchivermentManager.coutChickenKill = 100;
        Add<AchivementNotiController>().noti = badge;
        Run(0.1f);
        Assert.True(badge.activeSelf);

        // Two stars on boss 1, the two-star tier claimed: the one-star tier is still met.
        badge.SetActive(false);
        AchivermentManager.coutChickenKill = 0;
        PlayerPrefs.SetInt("StarBoss4", 2);
        PlayerPrefs.SetInt("Archiverment2", 1);
        Add<AchivementNotiController>().noti = badge;
        Run(0.1f);
        Assert.True(badge.activeSelf);
    }

    [Fact]
    public void SavedCountersAreReadBack()
    {
        Manager();
        AchivermentManager.levelPassCampaignMode = 7;
        AchivermentManager.coutChickenKill = 321;
        AchivermentManager.timesRollLuckySpin = 4;
        // UpdateData saves the counters; they are then changed in memory, and LoadData has to
        // bring back the saved values.
        Singleton<AchivermentManager>.Instance.UpdateData();
        AchivermentManager.coutChickenKill = 0;
        AchivermentManager.levelPassCampaignMode = 0;
        Singleton<AchivermentManager>.Instance.LoadData();
        Assert.Equal(321, AchivermentManager.coutChickenKill);
        Assert.Equal(7, AchivermentManager.levelPassCampaignMode);
        Assert.Equal(new[] { 7, -1, -2, -3 }, Singleton<AchivermentManager>.Instance.DataPerform().Take(4));
    }
}
