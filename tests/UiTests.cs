/*
 * Exercises the menus and in-game UI: sound and control settings, scene navigation, level and boss
 * selection, item toggles and purchases, the daily gift and daily tasks, pausing, and the
 * lucky-spin gift. Helpers such as DragOnlyOption, LevelSelect, ItemButton, BuyDialog and Gift
 * assemble the components each screen needs. Tests then seed saved settings, run frames, touch
 * buttons and assert on settings, statics, texts, sprite names and which objects are active.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests : EngineTest
{
    /// <summary>
    /// Captured once, when the class is first used; the gift and task tests save its year beside
    /// DailyGiftManager.Today() as the last-seen date.
    /// </summary>
    static readonly DateTime Today = DateTime.Now;

    [Fact]
    public void SoundAndMusicToggleWithTheirOverlayAndSettingPanelOpensAndCloses()
    {
        var soundOff = new GameObject("SoundOff");
        var musicOff = new GameObject("MusicOff");
        var panel = new GameObject("Panel");
        panel.SetActive(false);
        var sound = Button(ButtonController.Method.Sound, soundOff);
        var music = Button(ButtonController.Method.Music, musicOff);
        soundOff.SetActive(false);
        Run(0.1f);
        // The sound-off overlay is hidden before the run but active after it, since no Sound
        // setting is saved yet.
        Assert.True(soundOff.activeSelf);
        Touch(sound);
        Touch(music);
        // One touch each turns sound and music on, saves 1 for both and hides both overlays.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.False(soundOff.activeSelf);
        Assert.False(musicOff.activeSelf);
        Touch(sound);
        // A second sound touch saves 0 and brings its overlay back.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(soundOff.activeSelf);

        // Setting opens the panel passed as its target, and ClosePopup hides the same panel.
        Touch(Button(ButtonController.Method.Setting, panel));
        Assert.True(panel.activeSelf);
        Touch(Button(ButtonController.Method.ClosePopup, panel));
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void SoundPlaysOnlyWithSoundOn()
    {
        var follow = Add<AudioSource>("Click").gameObject.AddComponent<SoundFollow>();
        follow.PlaySound();
        // With no Sound setting saved, PlaySound logs nothing; once Sound is 1 the play is logged.
        Assert.False(Logged("AudioSource.Play Click"));
        PlayerPrefs.SetInt("Sound", 1);
        follow.PlaySound();
        Assert.True(Logged("AudioSource.Play Click"));
    }

    [Fact]
    public void ControlModeAndDragPositionAreChangedSavedAndShown()
    {
        // Saved settings are read before the texts and the option, which start first, show them.
        PlayerPrefs.SetInt("Drag", 0);
        // Drag 0 shows the first mode value and PositionDrag 2 the third, and the drag-only option
        // starts disabled.
        PlayerPrefs.SetInt("PositionDrag", 2);
        var mode = Add<TextMesh>("Mode").gameObject.AddComponent<UpdateTextValue>();
        mode.values = new[] { "Touch", "Drag" };
        var position = Add<TextMesh>("Position").gameObject.AddComponent<UpdateTextValue>();
        position.position = true;
        position.values = new[] { "Low", "Middle", "High" };
        var touch = DragOnlyOption();
        var control = Button(ButtonController.Method.Control, mode.gameObject);
        var drag = Button(ButtonController.Method.PositionDrag, position.gameObject);
        Add<ItemManager>();
        Run(0.1f);
        Assert.Equal("Touch", mode.GetComponent<TextMesh>().text);
        Assert.Equal("High", position.GetComponent<TextMesh>().text);
        Assert.False(touch.boxButton.enabled);
        Touch(control);
        // Control switches to drag: isDrag becomes true, Drag is saved as 1 and the text reads
        // Drag.
        Assert.True(ItemManager.isDrag);
        Assert.Equal(1, PlayerPrefs.GetInt("Drag"));
        Assert.Equal("Drag", mode.GetComponent<TextMesh>().text);
        Touch(drag);
        // PositionDrag cycles 2 → 0 → 1 over two touches, so the second touch saves 1 and shows
        // Middle.
        Assert.Equal(0, ItemManager.positionDrag);
        Touch(drag);
        Assert.Equal(1, PlayerPrefs.GetInt("PositionDrag"));
        Assert.Equal("Middle", position.GetComponent<TextMesh>().text);
    }

    static CheckingTouch DragOnlyOption()
    {
        // A drag-only option with a title, content text, collider and sprite, whose fading and
        // enabling the tests check.
        var touch = Add<CheckingTouch>();
        touch.title = Add<TextMesh>("Title");
        touch.content = Add<TextMesh>("Content");
        touch.boxButton = touch.gameObject.AddComponent<Collider2D>();
        touch.clButton = touch.gameObject.AddComponent<SpriteRenderer>();
        return touch;
    }

    [Fact]
    public void DragOnlyOptionIsDimmedWhileDragIsOff()
    {
        var touch = DragOnlyOption();
        ItemManager.isDrag = false;
        Run(0.1f);
        // With drag off, the title fades to alpha 0.3 and the collider is disabled; turning drag
        // on restores full alpha and enables it within three frames.
        Assert.Equal(0.3f, touch.title.color.a, 3);
        Assert.False(touch.boxButton.enabled);
        ItemManager.isDrag = true;
        Run(0.1f);
        Assert.Equal(1, touch.clButton.color.a, 3);
        Assert.True(touch.boxButton.enabled);
    }

    [Fact]
    public void NavigationButtonsLoadTheirScenes()
    {
        Add<AdmobManager>();
        Add<WaitScene>();
        var scenes = new[] {
            (ButtonController.Method.Home, "Home"), (ButtonController.Method.ChoseLevel, "ChoseLevel"),
            (ButtonController.Method.ShopUpgrade, "Upgrade"), (ButtonController.Method.EndLess, "EndLessChose"),
            (ButtonController.Method.DailyTask, "DailyTask"), (ButtonController.Method.Achiverment, "Achivement"),
            (ButtonController.Method.StartGame, "Loading"), (ButtonController.Method.HomeNotAds, "Home") };
        foreach (var (method, scene) in scenes)
        {
            // Host.scene is cleared before each touch, so an earlier load cannot satisfy the next
            // assertion.
            Host.scene = null;
            Touch(Button(method));
            Assert.Equal(scene, Host.scene);
        }
        // The home screen's StartGame goes to level select, unlike the StartGame button, which
        // loads Loading.
        Add<ButtonHomeController>().StartGame();
        Assert.Equal("ChoseLevel", Host.scene);

        PlayerPrefs.SetInt("SaveGame", 1);
        GameManager.relifeInlevel = true;
        var endless = Button(ButtonController.Method.StartGame);
        endless.endless = true;
        Touch(endless);
        // An endless StartGame button loads LoadingEndLess and clears both the SaveGame setting
        // and relifeInlevel.
        Assert.Equal("LoadingEndLess", Host.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("SaveGame"));
        Assert.False(GameManager.relifeInlevel);

        Touch(Button(ButtonController.Method.ExitGame));
        Assert.True(Logged("Application.Quit"));
    }

    static (ChoselevelManager, DialogConfirm) LevelSelect()
    {
        // The boss group starts hidden and the campaign group and custom dialog start shown; a
        // confirm dialog is returned alongside.
        var chose = Add<ChoselevelManager>();
        chose.groupBoss = new GameObject("Boss");
        chose.groupBoss.SetActive(false);
        chose.groupCampaign = new GameObject("Campaign");
        chose.dialogCustom = new GameObject("Custom");
        chose.btnBoss = Images(new GameObject("BossTab"), 2).gameObject.AddComponent<EventClickButton>();
        chose.btnCampaign = Images(new GameObject("CampaignTab"), 2).gameObject.AddComponent<EventClickButton>();
        return (chose, Confirm());
    }

    [Fact]
    public void BossTabIsLockedBelowLevelFour()
    {
        PlayerPrefs.SetInt("Level", 3);
        var (chose, confirm) = LevelSelect();
        Run(2.5f);
        Touch(chose.btnBoss);
        // At Level 3 the boss tab shows a refusal and the campaign group stays up.
        Assert.Equal("Please pass 3 levels in\ncampaign mode fisrt", confirm.message.text);
        Assert.False(chose.groupBoss.activeSelf);
        Assert.True(chose.groupCampaign.activeSelf);
    }

    [Fact]
    public void BossTabSwitchesGroupsFromLevelFourAndBack()
    {
        PlayerPrefs.SetInt("Level", 4);
        var (chose, confirm) = LevelSelect();
        Run(2.5f);
        Touch(chose.btnBoss);
        // At Level 4 the boss tab swaps the groups, hides the custom dialog and leaves the message
        // empty; the campaign tab swaps them back.
        Assert.True(chose.groupBoss.activeSelf);
        Assert.False(chose.groupCampaign.activeSelf);
        Assert.False(chose.dialogCustom.activeSelf);
        Assert.Equal("", confirm.message.text);
        Touch(chose.btnCampaign);
        Assert.False(chose.groupBoss.activeSelf);
        Assert.True(chose.groupCampaign.activeSelf);
    }

    [Fact]
    public void BossEntriesAreRevealedUpToTheSeenBoss()
    {
        PlayerPrefs.SetInt("LevelBossSee", 8);
        // UpdateValueBoss reads the saved LevelBossSee of 8 before any boss entry exists.
        Add<ItemManager>().UpdateValueBoss();
        var group = new GameObject("Bosses");
        group.SetActive(false);
        CheckBoss[] bosses = new[] { 4, 8, 12 }.Select(level =>
        {
            var boss = Add<CheckBoss>("Boss" + level, group);
            boss.lvBoss = level;
            boss.activeObj = new GameObject("Lock" + level);
            boss.viewObj = Images(new GameObject("View" + level), 1).gameObject;
            boss.viewObj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0);
            return boss;
        }).ToArray();
        // The entries for bosses 4, 8 and 12 are configured inside the inactive group, which is
        // activated only afterwards; the assertions follow without running a frame.
        group.SetActive(true);
        // Boss 8 has its lock hidden and its view turned from black to white; boss 12 keeps both
        // its lock and its black view.
        Assert.False(bosses[1].activeObj.activeSelf);
        Assert.Equal(1, bosses[1].viewObj.GetComponent<SpriteRenderer>().color.r);
        Assert.True(bosses[2].activeObj.activeSelf);
        Assert.Equal(0, bosses[2].viewObj.GetComponent<SpriteRenderer>().color.r);
    }

    static ButtonController ItemButton(ButtonController.Method method)
    {
        // The count text becomes gob2, and two sprites give the off and on looks.
        var count = Add<TextMesh>("Count");
        var button = Button(method, null, count.gameObject);
        Images(button.gameObject, 2);
        return button;
    }

    [Fact]
    public void EachItemTogglesOnFromStockAndOffBackToStock()
    {
        foreach (var key in new[] { "NumLife", "NumPower", "NumSuper", "NumBoom", "NumShield" }) PlayerPrefs.SetInt(key, 2);
        Add<ItemManager>();
        Run(0.1f);
        var items = new (ButtonController.Method, string, Func<bool>)[] {
            (ButtonController.Method.ActiveLife, "NumLife", () => ItemManager.life),
            (ButtonController.Method.ActivePower, "NumPower", () => ItemManager.powerUp),
            (ButtonController.Method.ActiveSuper, "NumSuper", () => ItemManager.superPower),
            (ButtonController.Method.ActiveBoom, "NumBoom", () => ItemManager.activeBoom),
            (ButtonController.Method.ActiveShied, "NumShield", () => ItemManager.activeInvi) };
        foreach (var (method, key, on) in items)
        {
            // Each touch turns the item's static flag on, takes stock from 2 to 1, shows x1 and
            // switches to sprite1; a second touch turns it off and puts the stock back to 2.
            var button = ItemButton(method);
            Touch(button);
            Assert.True(on());
            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.Equal("x1", button.gob2.GetComponent<TextMesh>().text);
            Assert.Equal("sprite1", button.GetComponent<SpriteRenderer>().sprite.name);
            Touch(button);
            Assert.False(on());
            Assert.Equal(2, PlayerPrefs.GetInt(key));
        }
    }

    static DialogBuyItem BuyDialog()
    {
        var buy = Add<DialogBuyItem>();
        // The buy dialog gets five sprites and a price text.
        buy.images = Images(buy.gameObject, 5);
        buy.goldText = buy.gameObject.AddComponent<TextMesh>();
        return buy;
    }

    [Fact]
    public void ItemOutOfStockIsBoughtWithGold()
    {
        Gold(5000);
        Add<ItemManager>();
        var buy = BuyDialog();
        var yes = Button(ButtonController.Method.YesPopup, buy.gameObject);
        var power = ItemButton(ButtonController.Method.ActivePower);
        Run(0.1f);
        Touch(power);
        // Power has no stock, so the touch opens the buy dialog priced 1000 instead; YesPopup buys
        // it (5000 − 1000 = 4000) and closes the dialog.
        Assert.True(buy.checkShow);
        Assert.Equal("1000", buy.goldText.text);
        Assert.False(ItemManager.powerUp);
        Touch(yes);
        Assert.True(ItemManager.powerUp);
        Assert.Equal(4000, PlayerPrefs.GetInt("Gold"));
        Assert.False(buy.checkShow);
    }

    [Fact]
    public void NotEnoughGoldForAnItemLeadsToTheShop()
    {
        Gold(500);
        Add<ItemManager>();
        var buy = BuyDialog();
        var confirm = Confirm();
        var shop = Add<DialogInapp>();
        shop.tabs = new[] { new GameObject("Tab0"), new GameObject("Tab1") };
        var life = ItemButton(ButtonController.Method.ActiveLife);
        Run(0.1f);
        Touch(life);
        Touch(Button(ButtonController.Method.YesPopup, buy.gameObject));
        // With 500 gold, YesPopup leaves gold and the item unchanged and asks to buy more;
        // confirming opens the shop on its first tab only.
        Assert.False(ItemManager.life);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Not enough gold.\n Buy more?", confirm.message.text);
        Touch(Button(ButtonController.Method.YesPopup, confirm.gameObject));
        Assert.True(shop.tabs[0].activeSelf);
        Assert.False(shop.tabs[1].activeSelf);
    }

    // The gift panel of a player past level 1 last seen daysAgo days ago.
    static DailyGiftManager Gift(int daysAgo, int dayReturn = 0, int allDayReturn = 0)
    {
        PlayerPrefs.SetInt("Level", 5);
        // The last-seen day is daysAgo before DailyGiftManager.Today() in the current year, and
        // the panel starts off-screen at y 14.
        PlayerPrefs.SetInt("Day", DailyGiftManager.Today() - daysAgo);
        PlayerPrefs.SetInt("Year", Today.Year);
        PlayerPrefs.SetInt("DayReturn", dayReturn);
        PlayerPrefs.SetInt("AllDayReturn", allDayReturn);
        Add<ItemManager>();
        Gold(0);
        var sale = Add<DialogSaleItem>();
        sale.images = Images(sale.gameObject, 12);
        sale.saleTag = new GameObject("SaleTag");
        var gift = Add<DailyGiftManager>();
        gift.transform.position = new Vector3(0, 14, 0);
        gift.listChange = Enumerable.Range(0, 7).Select(i => Images(new GameObject("Day" + i), 2)).ToArray();
        gift.accept = Add<EventClickButton>("Accept");
        gift.begin = Add<AudioSource>("Begin").gameObject.AddComponent<SoundFollow>();
        gift.makeEnd = Add<AudioSource>("End").gameObject.AddComponent<SoundFollow>();
        return gift;
    }

    [Fact]
    public void DailyGiftPaysTheNextDayOnceThenOffersASaleNotOwned()
    {
        // Ships 4 to 7 and x2Gold are already owned, which narrows the sale offered after the
        // claim.
        foreach (var key in new[] { "SpaceShip7", "SpaceShip6", "SpaceShip5", "SpaceShip4", "x2Gold" }) PlayerPrefs.SetInt(key, 1);
        var gift = Gift(1, 0, 3);
        Run(0.6f);
        Assert.Equal(0, gift.transform.position.y, 3);
        // Seen yesterday with dayReturn 0 and AllDayReturn 3, the panel slides to y 0, dayReturn
        // becomes 1, AllDayReturn 4, day 0 shows sprite1 and day 1 stays dimmed.
        Assert.Equal(1, DailyGiftManager.dayReturn);
        Assert.Equal(4, PlayerPrefs.GetInt("AllDayReturn"));
        Assert.Equal("sprite1", gift.listChange[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(gift.listChange[1].GetComponent<SpriteRenderer>().color.a < 1);

        Touch(gift.accept);
        Touch(gift.accept);
        Run(0.5f);
        // Two touches pay only once: 1000 gold and one power item, with today saved as the
        // last-seen day.
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumPower"));
        Assert.Equal(DailyGiftManager.Today(), PlayerPrefs.GetInt("Day"));
        Assert.Equal(1, gift.listChange[1].GetComponent<SpriteRenderer>().color.a);
        Run(2);
        // Two more seconds slide the panel back to 14, and the sale is offered with its tag shown.
        Assert.Equal(14, gift.transform.position.y, 3);
        Assert.Contains(PlayerPrefs.GetInt("ItemSale"), new[] { 1, 3, 4, 11 });
        Assert.True(Singleton<DialogSaleItem>.Instance.saleTag.activeSelf);
    }

    [Fact]
    public void DailyGiftStreakResetsAfterAGapAndCycleWraps()
    {
        Gift(Today.DayOfYear + 1, 6, 3); // 30 December of last year
        Run(0.1f);
        // With the last visit that far back, both the streak and the all-days count drop to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("AllDayReturn"));
        Assert.Equal(0, DailyGiftManager.dayReturn);
    }

    [Fact]
    public void DailyGiftIsNotShownTwiceADayAndTasksStillReset()
    {
        PlayerPrefs.SetInt("DTCampaign", 500);
        Gift(1);
        Add<DailyTaskManager>();
        Run(0.6f);
        // The 500 saved for campaign tasks is reset to 0 because the last visit was yesterday.
        Assert.Equal(0, DailyTaskManager.goldCampaign);
        // Closed before the claim, then launched again the same day.
        var again = Add<DailyGiftManager>();
        again.transform.position = new Vector3(0, 14, 0);
        Run(0.6f);
        // A second panel created the same day stays at y 14, and DayReturn stays 1.
        Assert.Equal(14, again.transform.position.y, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("DayReturn"));
    }

    [Fact]
    public void DailyTaskTalliesAreCappedAndResetOnANewDay()
    {
        DailyTaskManager.UpdateData(700);
        DailyTaskManager.UpdateData(700, 200);
        // 700 + 700 of campaign gold is capped at 1000, while the second call also records 200 for
        // endless.
        Assert.Equal(1000, DailyTaskManager.goldCampaign);
        Assert.Equal(200, PlayerPrefs.GetInt("DTEndless"));

        PlayerPrefs.SetInt("Day", DailyGiftManager.Today());
        PlayerPrefs.SetInt("Year", Today.Year);
        DailyTaskManager.goldCampaign = 0;
        Add<DailyTaskManager>();
        Run(0.1f);
        // On the same day, a new DailyTaskManager keeps the tally at 1000.
        Assert.Equal(1000, DailyTaskManager.goldCampaign);

        PlayerPrefs.SetInt("Day", DailyGiftManager.Today() - Today.DayOfYear);
        PlayerPrefs.SetInt("ClickOne", 1);
        Add<DailyTaskManager>();
        Run(0.1f);
        // With the last-seen day moved back by DayOfYear, the campaign tally, its setting and
        // ClickOne all reset to 0.
        Assert.Equal(0, DailyTaskManager.goldCampaign);
        Assert.Equal(0, PlayerPrefs.GetInt("DTCampaign"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClickOne"));
    }

    [Fact]
    public void DailyTaskTiersAreClaimedOnceWithTheirBadge()
    {
        Gold(0);
        DailyTaskManager.UpdateData(1000, 1000, 100);
        var badge = new GameObject("Badge");
        badge.SetActive(false);
        Add<DailyTaskController>().notification = badge;
        var view = Add<DailyTaskView>();
        view.viewCampaign = new GameObject("C").transform;
        view.viewBoss = new GameObject("B").transform;
        view.viewEndless = new GameObject("E").transform;
        view.viewPVP = new GameObject("P").transform;
        view.viewAllCollection = new GameObject("A").transform;
        view.done = Add<AudioSource>("Done").gameObject.AddComponent<SoundFollow>();
        var buttons = Enumerable.Range(1, 4).Select(i => Images(new GameObject("Tier" + i), 2).gameObject.AddComponent<EventClickButton>()).ToArray();
        (view.btn1000, view.btn2000, view.btn3000, view.btn4000) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        Run(0.1f);
        // After three frames the badge is shown and the boss view is scaled to 0.1.
        Assert.True(badge.activeSelf);
        Assert.Equal(0.1f, view.viewBoss.localScale.x, 3);
        foreach (var b in buttons) Touch(b);
        Touch(buttons[0]);
        Run(0.6f);
        // After all four tiers and the first again, only 1500 gold is paid and two claims are
        // counted; ClickTwo is set, ClickThree is not, and no notification remains.
        Assert.Equal(1500, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(2, DailyTaskManager.coutMake);
        Assert.Equal(1, PlayerPrefs.GetInt("ClickTwo"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClickThree"));
        Assert.False(DailyTaskManager.GetNotification());
    }

    [Fact]
    public void PauseAndResumeByButtonAndEscape()
    {
        var game = Game();
        var pause = Button(ButtonController.Method.Pause, game.obPause);
        var resume = Button(ButtonController.Method.Resume, game.obPause);
        Add<DialogPauseAds>();
        Run(0.2f);
        Touch(pause);
        // Pause freezes time, opens the pause object, sets isPause and mutes audio; Resume undoes
        // each of these.
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.obPause.activeSelf);
        Assert.True(ItemManager.isPause);
        Assert.Equal(0, AudioListener.volume);
        Touch(resume);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.obPause.activeSelf);
        Assert.Equal(1, AudioListener.volume);

        // Releasing Escape toggles the same way: the first release pauses and the second resumes
        // and clears isPause.
        Host.ReleaseKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(0, Time.timeScale);
        Host.ReleaseKey(KeyCode.Escape);
        Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ItemManager.isPause);
    }

    [Fact]
    public void EscapeDuringThePauseAdsDialogResumesThroughRevive()
    {
        var game = Game();
        Add<LifeManager>().gameObject.AddComponent<TextMesh>();
        var ads = Add<DialogPauseAds>();
        ads.dialog = new GameObject("Resume");
        Button(ButtonController.Method.Pause, game.obPause);
        Run(0.2f);
        game.player.SetActive(false);
        ads.Show();
        Host.ReleaseKey(KeyCode.Escape);
        Run(0.1f);
        // With the player dead and the pause-ads dialog up, Escape resumes time, closes the dialog
        // and revives the player, setting relifeInlevel.
        Assert.Equal(1, Time.timeScale);
        Assert.False(ads.checkShow);
        Assert.True(game.player.activeSelf);
        Assert.True(GameManager.relifeInlevel);
    }

    [Fact]
    public void BackgroundPausesOnlyASinglePlayerGame()
    {
        var game = Game();
        Run(0.2f);
        game.multiPlayer = true;
        game.OnApplicationPause(true);
        // In a multiplayer match, going to the background leaves time running; in single-player it
        // pauses and shows the pause object.
        Assert.Equal(1, Time.timeScale);
        game.multiPlayer = false;
        game.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.obPause.activeSelf);
    }

    [Fact]
    public void LuckySpinGiftShowsAndHidesWhenItsSpinEnds()
    {
        var spin = Add<GiftSpinController>();
        spin.icon = new GameObject("Icon").transform;
        spin.iconChange = Images(new GameObject("IconImage"), 3);
        spin.iconGift = Images(new GameObject("GiftImage"), 3);
        spin.txtGift = Add<TextMesh>("Text");
        spin.light = new GameObject("Light").transform;
        Run(0.1f);
        spin.Show(2, "500 gold");
        // Show(2, …) sets the text and picks the gift sprite at index 2.
        Assert.Equal("500 gold", spin.txtGift.text);
        Assert.Equal("sprite2", spin.iconGift.GetComponent<SpriteRenderer>().sprite.name);
        Run(1.5f);
        // After 1.5 s the icon is scaled to 3, and by 3.1 s the gift has hidden itself with the
        // icon back at scale 1.
        Assert.Equal(3, spin.icon.localScale.x, 3);
        Assert.True(spin.gameObject.activeSelf);
        Run(1.6f);
        Assert.False(spin.gameObject.activeSelf);
        Assert.Equal(Vector3.one, spin.icon.localScale);
        spin.gameObject.SetActive(true);
        spin.Show(1, "x2");
        Run(1.5f);
        // When shown again, the light has turned to between 90 and 270 degrees after 1.5 s.
        Assert.InRange(spin.light.localEulerAngles.z, 90, 270);
    }
}
