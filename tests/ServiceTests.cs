/*
 * Checks the buttons and managers that reach outside services: rewarded videos that pay gold, the
 * double-gold purchase, leaderboard, invite and cross-promotion calls, and the sale offer shown
 * before leaving a level. Each test builds only the components it needs and presses buttons
 * through Touch. Results are read from saved settings, display texts, the scene recorded on Host
 * and the Host log.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : EngineTest
{
    static DialogSaleItem Sale()
    {
        // A sale dialog carrying twelve sprites and a SaleTag object.
        var sale = Add<DialogSaleItem>();
        sale.images = Images(sale.gameObject, 12);
        sale.saleTag = new GameObject("SaleTag");
        return sale;
    }

    [Fact]
    public void FreeGoldVideoGivesHundredGold()
    {
        var gold = Gold(40);
        Add<AdmobManager>();
        var button = Button(ButtonController.Method.FreeGold);
        Run(0.1f);
        Touch(button);
        Run(1);
        // The saved 40 plus the video's 100 gives 140, both saved and shown, and the view is
        // reported with its amount.
        Assert.Equal(140, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("140", gold.txtMesh.text);
        Assert.True(Logged("FBManager.PutEventFB TimesShowVideo 100"));
    }

    [Fact]
    public void FreeGoldWithoutVideoSaysSoAndGivesNothing()
    {
        Gold(40);
        Add<AdmobManager>().videoReady = false;
        var confirm = Confirm();
        var button = Button(ButtonController.Method.FreeGold);
        Run(0.1f);
        Touch(button);
        Run(1);
        // With videoReady false, saved gold stays 40 and the confirm dialog shows the no-video
        // message.
        Assert.Equal(40, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("No Video to show", confirm.message.text);
    }

    [Fact]
    public void DoubleGoldAddsLevelGoldAgainAndHidesButton()
    {
        GameManager.goldMake = 300;
        Gold(1000);
        Add<AdmobManager>();
        var view = Add<TextMesh>("GoldView");
        view.gameObject.AddComponent<GoldDoubleView>().effX2Gold = new GameObject("X2").transform;
        var button = Button(ButtonController.Method.DoubleGold);
        var sprite = button.gameObject.AddComponent<SpriteRenderer>();
        button.gameObject.AddComponent<Collider2D>();
        Run(0.1f);
        // goldMake 300 is shown at once. The purchase adds it again to the saved 1000, making
        // 1300, hides the button's sprite, and 5 s later the view shows 600.
        Assert.Equal("300", view.text);
        Touch(button);
        Run(0.5f);
        Assert.Equal(1300, PlayerPrefs.GetInt("Gold"));
        Assert.False(sprite.enabled);
        Run(5);
        Assert.Equal("600", view.text);
    }

    [Fact]
    public void DoubleGoldButtonStaysHiddenOnceDoubleGoldIsOwned()
    {
        PlayerPrefs.SetInt("x2Gold", 1);
        var button = Button(ButtonController.Method.DoubleGold);
        var sprite = button.gameObject.AddComponent<SpriteRenderer>();
        var collider = button.gameObject.AddComponent<Collider2D>();
        Run(0.1f);
        // With x2Gold already saved as 1, both the sprite and the collider are disabled on start.
        Assert.False(sprite.enabled);
        Assert.False(collider.enabled);
    }

    [Fact]
    public void LeaderboardInviteAndCrossAdsReachTheirServices()
    {
        var board = Button(ButtonController.Method.LeadBoard);
        var invite = Button(ButtonController.Method.Invite);
        var cross = Button(ButtonController.Method.CrossAds, Add<FloatAdsManager>().gameObject);
        var home = Add<ButtonHomeController>();
        Run(0.1f);
        Touch(board);
        Assert.True(Logged("GPSManager.AuthenticateAndShowLeaderBoard"));
        // Clearing the log makes the next check prove that home.LeaderBoard logs the call itself,
        // not the earlier button press.
        Host.log.Clear();
        home.LeaderBoard();
        Assert.True(Logged("GPSManager.AuthenticateAndShowLeaderBoard"));
        home.InviteFB();
        Touch(invite);
        // Two invite entries are expected: one from home.InviteFB and one from the invite button.
        Assert.Equal(2, Host.log.FindAll(l => l == "FB.Mobile.AppInvite https://fb.me/" + Facebook.Unity.FB.AppId).Count);
        Touch(cross);
        Assert.True(Logged("FloatAdsManager.OnClickFloatAds"));
    }

    [Fact]
    public void SaleOfferComesBeforeTheSceneWhenOffered()
    {
        Add<AdmobManager>().showInapp = true;
        Add<WaitScene>();
        var sale = Sale();
        sale.transform.position = new Vector3(0, 10, 0);
        var close = Button(ButtonController.Method.NoPopup, sale.gameObject);
        var homeLose = Button(ButtonController.Method.HomeLose);
        Run(0.1f);
        Touch(homeLose);
        Run(0.5f);
        // With showInapp set, HomeLose first slides the sale dialog from y 10 to 0 and loads
        // nothing; closing it with NoPopup then loads Home and moves it back.
        Assert.Null(Host.scene);
        Assert.Equal(0, sale.transform.position.y, 3);
        Touch(close);
        Assert.Equal("Home", Host.scene);
        Assert.Equal(10, sale.transform.position.y, 3);
    }

    [Fact]
    public void WithoutOfferHomeLoseAndNextLevelLoadAtOnce()
    {
        Add<AdmobManager>();
        Add<WaitScene>();
        var homeLose = Button(ButtonController.Method.HomeLose);
        var next = Button(ButtonController.Method.NextLevel);
        Run(0.1f);
        Touch(homeLose);
        Assert.Equal("Home", Host.scene);
        Touch(next);
        Assert.Equal("ChoseLevel", Host.scene);
        // NextLevel goes to level select and moves levelScene from the 1 EngineTest sets to 2.
        Assert.Equal(2, GameManager.levelScene);
    }
}
