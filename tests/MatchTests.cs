/*
 * Drives a two-player endless match through GameManager and checks how each outcome is reached.
 * Match builds and starts the scene. ClearWave moves the level on by destroying its lone rock.
 * Peer writes the opponent's wave and time into the shared MultiPeerInfo singleton, which the
 * death and disconnect checks read. Results are read back from the static GameManager.state, saved
 * gold and the Host log, so every test relies on the reset EngineTest performs first.
 */
using UnityEngine;
using Xunit;

public class MatchTests : EngineTest
{
    // A match scene: endless waves, each a rock that stays until cleared.
    static GameManager Match()
    {
        var game = Game();
        game.multiPlayer = true;
        // The peer is marked as loaded before anything runs, which the StartEndless message at the
        // end of Match relies on.
        Add<MultiPlayerController>().peerLoadDone = true;
        Add<MultiPeerInfo>();
        Add<TextMesh>("Count").gameObject.AddComponent<MultiWinLoseController>();
        Add<TextMesh>("Life").gameObject.AddComponent<LifeManager>();
        // The achievement manager is given one tab-separated row to parse; the first test reads
        // its PVP play counter.
        Add<AchivermentManager>().data = new TextAsset("title\t0\t0");
        Add<GoogleAnalyticManager>();
        Add<WaitScene>();
        Add<ItemManager>();
        Gold(0);
        Confirm();
        var root = new GameObject("Endless");
        var wave = new GameObject("Wave");
        wave.transform.parent = root.transform;
        Add<Stone>("Rock", wave);
        // The wave holding the rock starts inactive; the first test asserts the level manager
        // reports wave 1 once the match runs.
        wave.SetActive(false);
        root.AddComponent<LevelManager>();
        // Six frames (0.2 × 30) pass before the match is started, so the components created above
        // have run their first frames.
        Run(0.2f);
        // The opponent finished loading first.
        game.gameObject.SendMessage("StartEndless");
        return game;
    }

    static void ClearWave()
    {
        // Destroying the only rock and running three frames clears a wave; the payout tests call
        // this three times before ending the match.
        Object.Destroy(Object.FindObjectOfType<Stone>().gameObject);
        Run(0.1f);
    }

    static MultiPeerInfo Peer(int wave, int time)
    {
        // The values stay in the singleton until the next Peer call, whereas CheckWinLose takes
        // its wave and time as arguments.
        var peer = Singleton<MultiPeerInfo>.Instance;
        (peer.wave, peer.timeInWave) = (wave, time);
        return peer;
    }

    [Fact]
    public void MatchStartsOnceWhenBothAreLoaded()
    {
        var game = Match();
        Assert.False(game.titleMulti.activeSelf);
        Assert.Equal(1, SingletonGame<LevelManager>.Instance.GetWave());
        Assert.Equal(1, AchivermentManager.timesPlayPVP);
        // A second StartMulti leaves the PVP count at 1, so an already started match is not
        // counted twice.
        game.StartMulti();
        Assert.Equal(1, AchivermentManager.timesPlayPVP);
    }

    [Fact]
    public void OpponentBehindOrSlowerLosesElseCountdownDecides()
    {
        var game = Match();
        ClearWave();
        Run(2);
        // This player is on wave 2 with roughly 2 s in it. An opponent at wave 2 with 5 s decides
        // nothing yet: the state stays Playing and a countdown starts at 10.
        game.CheckWinLose(2, 5);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        var count = Singleton<MultiWinLoseController>.Instance;
        Assert.Equal("10", count.GetComponent<TextMesh>().text);
        Run(3.1f);
        // 93 frames (3.1 × 30) take the countdown from 10 to 7, one step per second.
        Assert.Equal("7", count.GetComponent<TextMesh>().text);
        game.StopCoutDown();
        // Eight more seconds, past where 10 would have run out, still leave the match Playing once
        // StopCoutDown has halted it.
        Run(8);
        Assert.Equal(GameManager.State.Playing, GameManager.state);

        game.CheckWinLose(2, 5);
        // A fresh countdown left to run 10.1 s expires and gives this player the win.
        Run(10.1f);
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);

        // Once the match is won, a later ShowLoseMulti does not change the result.
        game.ShowLoseMulti();
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);
    }

    [Fact]
    public void OpponentAtSameWaveWithLessTimeMakesThisPlayerWin()
    {
        var game = Match();
        Run(3);
        // After 3 s on wave 1, an opponent reported on wave 1 with only 1 s ends the match at once
        // in this player's favour.
        game.CheckWinLose(1, 1);
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);
    }

    [Fact]
    public void DeathDecidesAgainstAnOpponentAhead()
    {
        var game = Match();
        // With the opponent already on wave 2 when this player's life hits 0, the player is hidden
        // and the loss is immediate.
        Peer(2, 0);
        Singleton<LifeManager>.Instance.UpdateLife(0);
        Assert.False(game.player.activeSelf);
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);
    }

    [Fact]
    public void DeadPlayerLosesToAnOpponentNotBehind()
    {
        var game = Match();
        // With the opponent on wave 0, dying only sets Die; the loss comes with the opponent's
        // next report, here wave 1 with 100 s.
        Peer(0, 0);
        Singleton<LifeManager>.Instance.UpdateLife(0);
        Assert.Equal(GameManager.State.Die, GameManager.state);
        game.CheckWinLose(1, 100);
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);
    }

    [Fact]
    public void DisconnectedOpponentIsLossWhenFarAheadStakeBackWhenNeverStartedElseWin()
    {
        // The stake is 300 and Match saves 0 gold, so each refund is a 300 step: 300 after the
        // first, 600 after the second.
        ItemManager.goldMulti = 300;
        var game = Match();
        Peer(11, 4);
        game.CheckPeerDisconnect();
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);

        // Each case ends in a final state, so Playing is restored before the next disconnect.
        GameManager.state = GameManager.State.Playing;
        Peer(1, 0);
        // An opponent still on wave 1 with no time calls the match off: the stake is refunded, the
        // room is left, and confirming returns to endless selection.
        game.CheckPeerDisconnect();
        Assert.Equal(GameManager.State.DontLoadMulti, GameManager.state);
        Assert.Equal(300, PlayerPrefs.GetInt("Gold"));
        Assert.True(Logged("MultiPlayerController.LeaveRoom"));
        Assert.Equal("Unable to find \n a matching opponent", Singleton<DialogConfirm>.Instance.message.text);
        Singleton<DialogConfirm>.Instance.OnClickYes();
        Assert.Equal("EndLessChose", Host.scene);

        GameManager.state = GameManager.State.Playing;
        Peer(3, 4);
        game.CheckPeerDisconnect();
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);
        Assert.Equal("An opponent is \n disconnected", Singleton<DialogConfirm>.Instance.message.text);

        // Gone already as the scene loads: the stake comes back once, and no wait starts.
        GameManager.state = GameManager.State.Playing;
        Peer(1, 0);
        // The opponent is gone before StartEndless arrives; after 31 s gold is 600, which is the
        // second 300 refund.
        Singleton<MultiPlayerController>.Instance.peerConnect = false;
        game.gameObject.SendMessage("StartEndless");
        Run(31);
        Assert.Equal(600, PlayerPrefs.GetInt("Gold"));
        Assert.False(game.titleMulti.activeSelf);
    }

    [Fact]
    public void WinScreenPaysWaveGoldAndTwiceTheStake()
    {
        ItemManager.goldMulti = 100;
        var game = Match();
        for (int i = 0; i < 3; i++) ClearWave();
        game.ShowWinMulti();
        // The win dialog is still hidden after 1.5 s but shown after 4.5 s in total.
        Run(1.5f);
        Assert.False(game.dialogWin.activeSelf);
        Run(3);
        Assert.True(game.dialogWin.activeSelf);
        // 248 is 48 of wave gold for three cleared waves plus twice the 100 stake; the lose test
        // pays the same 48 with no stake.
        Assert.Equal(248, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(248, DailyTaskManager.goldPVP);
        Assert.Equal(1, PlayerPrefs.GetInt("WinMulti"));
        Assert.True(Logged("MultiPlayerController.SendLose"));
        Assert.False(game.player.activeSelf);
    }

    [Fact]
    public void LoseScreenPaysWaveGoldAndLeavesTheRoom()
    {
        ItemManager.goldMulti = 100;
        var game = Match();
        for (int i = 0; i < 3; i++) ClearWave();
        game.ShowLoseMulti();
        Run(4.5f);
        Assert.True(game.dialogLose.activeSelf);
        Assert.Equal(48, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("LoseMulti"));
        Assert.True(Logged("MultiPlayerController.LeaveRoom"));
    }
}
