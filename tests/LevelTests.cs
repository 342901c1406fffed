/*
 * xUnit tests for play inside a level: enemies, the boss, rocks, eggs, bonus drops, waves, endless
 * mode, lives, revives, end-of-level dialogs and exported wave data. Level assembles a level scene
 * (score, sound, camera, lives, timer, back button) and registers pooled prefabs under resource
 * paths with Host.AddAsset; Prefab registers any other asset the same way. Bullet and Hit fake a
 * collision by sending OnTriggerEnter2D with a collider, so damage, scoring and drops can be
 * checked without physics. Static game state (GameManager.state, levelScene, SpawnEnemy.count,
 * achievement counters) and PlayerPrefs are set first, then Run advances simulated time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Registers go as a loadable asset at path and returns it, so callers can chain AddComponent
    /// or keep a reference.
    /// </summary>
    static GameObject Prefab(string path, GameObject go)
    {
        Host.AddAsset(path, go);
        return go;
    }

    /// <summary>
    /// An Enemy with Body and Skin children; Skin gets three images through Images.
    /// </summary>
    static Enemy EnemyObject(string name, GameObject parent = null)
    {
        var enemy = Add<Enemy>(name, parent);
        var body = new GameObject("Body");
        body.transform.parent = enemy.transform;
        var skin = new GameObject("Skin");
        skin.transform.parent = body.transform;
        Images(skin, 3);
        return enemy;
    }

    // A level scene with its score, sounds, camera, lives and the pooled prefabs.
    static GameManager Level(bool endless = true)
    {
        // Begin = 1 marks the game as already launched, so the first-launch wipe seen in
        // BuildTests does not clear saved data here.
        PlayerPrefs.SetInt("Begin", 1);
        var game = Game(endless);
        var score = Add<TextMesh>("Score");
        score.gameObject.tag = "Score";
        score.gameObject.AddComponent<Score>();
        Add<AudioSource>("ChickenKill").gameObject.AddComponent<SoundFollow>();
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraFollow>();
        // Achievement data is a single tab-separated row; the tests only read the static counters.
        Add<AchivermentManager>().data = new TextAsset("title\t0\t0");
        Add<TextMesh>("Life").gameObject.AddComponent<LifeManager>();
        Add<TimeController>();
        Add<EventBackButton>();
        Prefab("Enemy", EnemyObject("Enemy").gameObject);
        Prefab("Explosion", Add<EffectRelease>("Explosion").gameObject);
        // Bonus carries nine images; a pooled bonus shows the one matching its type, as the
        // sprite0 check below relies on.
        Prefab("Bonus", Images(new GameObject("Bonus"), 9).gameObject).AddComponent<BonusController>();
        Prefab("BullEnemy", Add<SpriteRenderer>("BullEnemy").gameObject).AddComponent<EBull>();
        Prefab("EffectCrit", Add<TextMesh>("EffectCrit").gameObject).AddComponent<CritTxt>();
        Prefab("EffBossHit", new GameObject("EffBossHit"));
        return game;
    }

    /// <summary>
    /// The bull tag marks the object as a player bullet, and dmg and typeBullet are what the target
    /// reads on a hit.
    /// </summary>
    static Collider2D Bullet(float dmg, ListBullet.TypeBullet type = ListBullet.TypeBullet.Normal)
    {
        var bullet = Add<BulletController>("Bullet");
        bullet.gameObject.tag = "bull";
        bullet.dmg = dmg;
        bullet.typeBullet = type;
        return bullet.gameObject.AddComponent<Collider2D>();
    }

    static void Hit(Component target, Component by)
    {
        // Reuses the sender's Collider2D if it has one and otherwise adds one, so any component
        // can stand in as the thing that collided.
        target.gameObject.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>() ?? by.gameObject.AddComponent<Collider2D>());
    }

    static int Score() { return Singleton<Score>.Instance.score; }

    [Fact]
    public void BossOfLevelAndDifficultyFightsDiesAndEndsTheLevel()
    {
        // Level 3 at difficulty 2 selects the asset DataBossCampaign/LevelBoss3-2 registered
        // below.
        GameManager.levelScene = 3;
        GameManager.difficultLevelBoss = 2;
        var root = new GameObject("LevelBoss3-2");
        root.AddComponent<LevelManager>();
        var wave = new GameObject("Wave");
        wave.transform.parent = root.transform;
        var holder = new GameObject("BossHolder");
        holder.transform.parent = wave.transform;
        var boss = EnemyObject("Boss", holder);
        boss.boss = true;
        boss.hp = 10;
        boss.hpBoss = new GameObject("HpBar");
        boss.hpBoss.transform.parent = boss.transform;
        boss.gameObject.AddComponent<UbhSpaceship>().explosionPrefab = Prefab("BossBoom", new GameObject("BossBoom"));
        // The template wave starts inactive; after Run the test finds the active Enemy that the
        // level brought in.
        wave.SetActive(false);
        Prefab("DataBossCampaign/LevelBoss3-2", root);
        var game = Level(false);
        game.bossCampaign = true;
        Run(0.3f);

        var fighting = Object.FindObjectOfType<Enemy>();
        Hit(fighting, Bullet(4));
        Run(0.1f);
        // 10 hp less 4 leaves 6, so the hp bar scales to 6 / 10 = 0.6.
        Assert.Equal(0.6f, fighting.hpBoss.transform.localScale.x, 3);
        Assert.NotNull(GameObject.Find("EffBossHit(Clone)"));
        // 8 more damage finishes the boss at once: it explodes, the boss kill is counted, no score
        // is added and the object is destroyed before the next frame.
        Hit(fighting, Bullet(8));
        Assert.NotNull(GameObject.Find("BossBoom(Clone)"));
        Assert.Equal(1, AchivermentManager.coutBossKill);
        Assert.Equal(0, Score());
        Assert.True(fighting == null);
        Run(0.2f);
        // After the kill the camera is shaking and the campaign boss level has ended in Win.
        Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
        Assert.Equal(GameManager.State.Win, GameManager.state);
    }

    [Fact]
    public void EnemyShotDownScoresExplodesAndDropsByChance()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Level();
        Run(0.2f);
        var enemy = PoolUtils.Spawn<Enemy>("Enemy", new Vector3(1, 2, 0), Quaternion.identity);
        // Traced by the asserts: hp 5 drops to 2 after a 3-damage bullet, and the kill scores 30.
        enemy.SetInfo(5, 100, 30, 0, 0, false, false, 0);
        // count tracks living spawned enemies; the kill below takes it from 1 to 0.
        SpawnEnemy.count = 1;
        var bullet = Bullet(3);
        Hit(enemy, bullet);
        Assert.Equal(2, enemy.hp);
        // A bullet that hits is deactivated, yet the same collider is reused for the second hit.
        Assert.False(bullet.gameObject.activeSelf);
        Hit(enemy, bullet);
        Assert.Equal(30, Score());
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(0, SpawnEnemy.count);
        Assert.Equal(1, AchivermentManager.coutChickenKill);
        Assert.True(Logged("AudioSource.Play ChickenKill"));
        // The explosion appears where the enemy died and has released itself within 1.2 s.
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Explosion(Clone)").transform.position);
        Assert.Equal(8, GameObject.Find("Bonus(Clone)").GetComponent<BonusController>().type);
        Run(1.2f);
        Assert.Null(GameObject.Find("Explosion(Clone)"));

        // The pooled enemy comes back for the next spawn; a pooled bonus comes back as type 0.
        GameObject.Find("Bonus(Clone)").SetActive(false);
        // Spawning again returns the same pooled instance rather than a new one.
        Assert.Same(enemy, PoolUtils.Spawn<Enemy>("Enemy", Vector3.zero, Quaternion.identity));
        // The drop is random, so the loop re-spawns the pooled enemy with 1 hp and kills it until
        // some kill drops a bonus.
        for (; Object.FindObjectOfType<BonusController>() == null; enemy = PoolUtils.Spawn<Enemy>("Enemy", Vector3.zero, Quaternion.identity))
        {
            enemy.SetInfo(1, 49, 0, 0, 0, false, false, 0);
            Hit(enemy, bullet);
        }
        Assert.Equal("sprite0", Object.FindObjectOfType<BonusController>().GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void BoosterDropsFirstThenLevelItemOnceThenNothingBelowChance()
    {
        GameManager.levelScene = 8;
        var game = Level(false);
        var level = Add<LevelManager>();
        var wave = new GameObject("Wave");
        wave.transform.parent = level.transform;
        EnemyObject("Keep", wave).enemyOld = true;
        wave.SetActive(false);
        // The saved wave is stored under an encoded key; StartSave reads 9 back from it.
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzQJHwY="), 9);
        Run(0.2f);
        level.StartSave();
        Assert.Equal(9, level.GetWave());
        // With powerUp on, the first drop is type 7 and consumes powerUp, counting one booster
        // use; the second is type 4, given once; the third, with percentBonus 0, drops nothing.
        ItemManager.powerUp = true;
        int[] drops = Enumerable.Range(0, 3).Select(i =>
        {
            var enemy = EnemyObject("Target" + i);
            enemy.enemyOld = true;
            enemy.dropBonus = true;
            enemy.percentBonus = 0;
            enemy.TakeDamage(1);
            var bonus = Object.FindObjectOfType<BonusController>();
            // -1 marks a kill that left no bonus.
            if (bonus == null) return -1;
            bonus.gameObject.SetActive(false);
            return bonus.type;
        }).ToArray();
        Assert.Equal(new[] { 7, 4, -1 }, drops);
        Assert.False(ItemManager.powerUp);
        Assert.Equal(1, AchivermentManager.coutBoosterUse);
    }

    [Fact]
    public void CriticalBulletSometimesHitsTwice()
    {
        Level();
        Run(0.2f);
        var enemy = EnemyObject("Big");
        enemy.hp = 1000;
        var bullet = Bullet(1, ListBullet.TypeBullet.Crit);
        // Sixty 1-damage hits on 1000 hp; losing more than 60 means at least one crit struck
        // twice, shown as "!2".
        for (int i = 0; i < 60; i++) Hit(enemy, bullet);
        Assert.True(enemy.hp < 940);
        Assert.Equal("!2", GameObject.Find("EffectCrit(Clone)").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void NonBulletDamageShakesAFlyingEnemyAndKillsAtZero()
    {
        Level();
        Run(0.2f);
        var enemy = EnemyObject("Flyer");
        enemy.hp = 3;
        enemy.pointForDie = 12;
        enemy.enemyOld = true;
        enemy.gameObject.AddComponent<EnemyFly>();
        // TakeDamage bypasses bullets: 3 - 2 leaves 1 hp, and EnemyFly shakes the survivor off the
        // origin.
        enemy.TakeDamage(2);
        Run(0.1f);
        Assert.NotEqual(Vector3.zero, enemy.transform.position);
        // The second hit takes hp below zero, scoring pointForDie 12 and destroying the enemy at
        // once.
        enemy.TakeDamage(2);
        Assert.Equal(12, Score());
        Assert.True(enemy == null);
    }

    [Fact]
    public void FiringEnemySpawnsBulletsThatFallAndLeave()
    {
        Level();
        Run(0.2f);
        var enemy = PoolUtils.Spawn<Enemy>("Enemy", new Vector3(0, 10, 0), Quaternion.identity);
        // Traced by the asserts: the fifth argument, 20, becomes the speed of the bullets it
        // fires.
        enemy.SetInfo(5, 0, 1, 0.2f, 20, true, false, 0);
        // StartNew starts the firing; within 0.3 s a bullet exists and is falling below y = 10.
        enemy.StartNew(0);
        Run(0.3f);
        var bull = Object.FindObjectOfType<EBull>();
        Assert.Equal(20, bull.speed);
        Assert.True(bull.transform.position.y < 10);
        Run(1.2f);
        // Once the bullet has travelled on, it is deactivated rather than destroyed.
        Assert.False(bull.gameObject.activeSelf);
    }

    [Fact]
    public void EggShotDownHatchesItsChickenWhichDrifts()
    {
        Level();
        Run(0.2f);
        var egg = Add<EggController>("Egg");
        egg.hp = 2;
        egg.point = 50;
        egg.transform.position = new Vector3(1, 3, 0);
        egg.chicken = Prefab("Chicken", Add<ChickenHair>("Chicken").gameObject);
        var bullet = Bullet(2);
        // One 2-damage bullet kills the 2-hp egg: 50 points, the egg destroyed and the bullet
        // deactivated.
        Hit(egg, bullet);
        Assert.Equal(50, Score());
        Assert.True(egg == null);
        Assert.False(bullet.gameObject.activeSelf);
        var chicken = GameObject.Find("Chicken(Clone)");
        // The chicken hatches exactly where the egg was.
        Assert.Equal(new Vector3(1, 3, 0), chicken.transform.position);
        // After 6 s it has drifted sideways, stayed within x of ±4.6 and moved down below y = 3.2.
        Run(6);
        Assert.NotEqual(1, chicken.transform.position.x);
        Assert.InRange(chicken.transform.position.x, -4.6f, 4.6f);
        Assert.True(chicken.transform.position.y < 3.2f);
    }

    /// <summary>
    /// Registers DataEnemy/wave holding count identical JSON records with the given Hp; drop is on
    /// at 0 percent, point 5, no firing, typeEnemy 1. A SpawnEnemy on an object of that name spawns
    /// from it.
    /// </summary>
    static void EnemyData(string wave, int count, int hp)
    {
        var data = string.Join(",", Enumerable.Repeat("{\"Hp\":" + hp + ",\"isDrop\":true,\"percentDrop\":0,\"point\":5,\"isFire\":false,\"isLoop\":false,\"timeLoop\":3.0,\"delayStartFire\":0.0,\"speedBullet\":0.0,\"typeEnemy\":1}", count));
        Host.AddAsset("DataEnemy/" + wave, new TextAsset("[" + data + "]"));
    }

    [Fact]
    public void WavesCountUpAsTheyAreClearedAndTheLastWins()
    {
        // Wave1 spawns two enemies of 4 hp each.
        EnemyData("Wave1", 2, 4);
        var root = new GameObject("Level");
        var first = new GameObject("Wave1");
        first.AddComponent<SpawnEnemy>();
        var second = new GameObject("Wave2");
        var stone = Add<Stone>("Rock", second);
        stone.speed = 10;
        foreach (var w in new[] { first, second }) { w.transform.parent = root.transform; w.SetActive(false); }
        Level(false);
        var level = root.AddComponent<LevelManager>();
        SpawnEnemy.count = 2;
        Run(0.2f);
        Assert.Equal(1, level.GetWave());
        Assert.Equal(2, SpawnEnemy.count);
        // Each found enemy takes exactly its 4 hp, so the loop ends once none is active and count
        // reaches 0.
        for (Enemy enemy; (enemy = Object.FindObjectOfType<Enemy>()) != null;)
            enemy.TakeDamage(4);
        Assert.Equal(0, SpawnEnemy.count);
        Run(0.1f);
        // Clearing Wave1 advances to wave 2 while still Playing; Wave2 holds only a rock with
        // speed 10, and a second later the level is won.
        Assert.Equal(2, level.GetWave());
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Run(1);
        Assert.Equal(GameManager.State.Win, GameManager.state);
    }

    [Fact]
    public void EndlessWavesGoRoundRaisedInHp()
    {
        var root = new GameObject("Endless");
        var wave = new GameObject("Wave");
        wave.transform.parent = root.transform;
        wave.AddComponent<ConfigEndless>();
        var chicken = EnemyObject("Chicken", wave);
        chicken.hp = 10;
        chicken.enemyOld = true;
        EnemyData("Spawned", 1, 10);
        var spawned = new GameObject("Spawned");
        spawned.transform.parent = root.transform;
        spawned.AddComponent<SpawnEnemy>();
        spawned.AddComponent<ConfigEndless>();
        wave.SetActive(false);
        spawned.SetActive(false);
        Level();
        var level = root.AddComponent<LevelManager>();
        Run(0.2f);
        // StartEndless runs the inactive waves in turn, each with a ConfigEndless.
        level.StartEndless();
        var hp = new System.Collections.Generic.List<float>();
        for (int round = 0; round < 3; round++)
        {
            Run(0.1f);
            var enemy = Object.FindObjectOfType<Enemy>();
            hp.Add(enemy.hp);
            enemy.TakeDamage(1000);
        }
        // Each round records the found enemy's hp, then kills it; the values are raised above the
        // authored 10, and after three kills the wave index is back to 0.
        Assert.Equal(new float[] { 16, 15, 14 }, hp);
        Assert.Equal(0, level.GetNumOfWave());
    }

    [Fact]
    public void RockShotDownScoresExplodesAndDropsAndHitsThePlayer()
    {
        var game = Level();
        Run(0.2f);
        var rock = Add<Stone>("Rock");
        (rock.hp, rock.pointForDie, rock.percentBonus, rock.dropBonus) = (5, 40, 100, true);
        var bullet = Bullet(3);
        Hit(rock, bullet);
        Assert.Equal(2, rock.hp);
        Assert.False(bullet.gameObject.activeSelf);
        // The rock hitting the player takes one of three lives.
        Hit(game.player.GetComponent<Player>(), rock);
        Assert.Equal(2, Singleton<LifeManager>.Instance.life);
        Hit(rock, bullet);
        Assert.Equal(40, Score());
        Assert.False(rock.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // percentBonus 100 makes the drop certain; the bonus is type 0.
        Assert.Equal(0, GameObject.Find("Bonus(Clone)").GetComponent<BonusController>().type);
    }

    [Fact]
    public void PlayerHitLosesLivesAndTheLastEndsTheGame()
    {
        var game = Level(false);
        Run(0.2f);
        var bull = Add<EBull>("Shot");
        // An enemy bullet costs one life, and the life text shows the new count.
        Hit(game.player.GetComponent<Player>(), bull);
        Assert.Equal(2, Singleton<LifeManager>.Instance.life);
        Assert.Equal("2", Singleton<LifeManager>.Instance.GetComponent<TextMesh>().text);
        // A ramming enemy and another bullet take the last two lives: isDie is set, the player
        // hidden and the game over.
        Hit(game.player.GetComponent<Player>(), EnemyObject("Rammer"));
        Hit(game.player.GetComponent<Player>(), bull);
        Assert.True(Singleton<LifeManager>.Instance.isDie);
        Assert.False(game.player.activeSelf);
        Assert.Equal(GameManager.State.GameOver, GameManager.state);
    }

    /// <summary>
    /// Builds a revive button under a LosePanel, an ad dialog that starts hidden, a resume button
    /// and a confirm dialog, returning them for the revive tests.
    /// </summary>
    static (ButtonController, ButtonController, DialogPauseAds, DialogConfirm) Revive(ButtonController.Method method)
    {
        var panel = new GameObject("LosePanel");
        var relife = Button(method, new GameObject("Lose"), new GameObject("Gold"));
        relife.transform.parent = panel.transform;
        var ads = Add<DialogPauseAds>();
        ads.dialog = new GameObject("ResumeDialog");
        ads.dialog.SetActive(false);
        var resume = Button(ButtonController.Method.ResumeAds);
        return (relife, resume, ads, Confirm());
    }

    [Fact]
    public void VideoReviveOnceALevelThenResume()
    {
        var game = Level(false);
        var (relife, resume, ads, confirm) = Revive(ButtonController.Method.Relife);
        Run(0.2f);
        // The life counter goes through UpdateLife(0) before the revive; after it the life is 1.
        Singleton<LifeManager>.Instance.UpdateLife(0);
        Touch(relife);
        // One 0.03 s frame is enough: the lose panel hides, the ad dialog shows and time is
        // paused.
        Host.Frame(0.03f);
        Assert.False(relife.transform.parent.gameObject.activeSelf);
        Assert.True(ads.dialog.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Resuming restores time, play state, the player and one life.
        Touch(resume);
        Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Assert.True(game.player.activeSelf);
        Assert.Equal(1, Singleton<LifeManager>.Instance.life);
        Assert.False(Singleton<LifeManager>.Instance.isDie);

        relife.gameObject.SetActive(true);
        relife.transform.parent.gameObject.SetActive(true);
        // The revive is used up for this level, so the button hides itself again on activation.
        Assert.False(relife.gameObject.activeSelf);
        // Calling Relife anyway only shows the once-per-game message.
        relife.Relife();
        Assert.Equal("You can only be \n revived once per game.", confirm.message.text);

        // A revive button that hid itself before its first Start keeps its size for later.
        var late = new GameObject("LateRelife");
        late.SetActive(false);
        late.AddComponent<ButtonController>().methodName = ButtonController.Method.Relife;
        late.SetActive(true);
        // Clearing relifeInlevel lets the late button show; it keeps scale 1 even though it was
        // hidden before its first Start.
        GameManager.relifeInlevel = false;
        late.SetActive(true);
        Run(0.1f);
        Assert.Equal(1, late.transform.localScale.x);
    }

    [Fact]
    public void GoldReviveCostsTwoThousandOrSaysNotEnough()
    {
        Level(false);
        Gold(2500);
        var (relife, _, ads, confirm) = Revive(ButtonController.Method.RelifeGold);
        Run(0.2f);
        // Reviving with gold costs 2000, leaving 500, and opens the ad dialog.
        Touch(relife);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Assert.True(ads.checkShow);
        // With 500 left the second revive fails, gold is untouched and a buy prompt appears.
        Touch(relife);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Not enough gold.\n Buy more?", confirm.message.text);
    }

    /// <summary>
    /// A TextMesh whose number rolls like the gold counter.
    /// </summary>
    static GameObject Counter(string name)
    {
        var text = Add<TextMesh>(name);
        text.gameObject.AddComponent<RollNumber>();
        return text.gameObject;
    }

    [Fact]
    public void WinTallyKeepsOnlyAHigherHighScore()
    {
        GameManager.levelScene = 2;
        GameManager.state = GameManager.State.Win;
        // The stored high score of 12000 is below this run's total.
        PlayerPrefs.SetInt("HighScore2", 12000);
        Add<EventBackButton>();
        var dialog = new GameObject("Win");
        dialog.SetActive(false);
        var win = dialog.AddComponent<DialogWinController>();
        (win.obScore, win.obTime, win.obBonusScore, win.obTotalScore, win.obHighScore, win.ui) =
            (Counter("Score"), Counter("Time"), Counter("Bonus"), Counter("Total"), Counter("High"), new GameObject("UI"));
        win.score = Add<Score>();
        win.score.score = 5000;
        win.time = Add<TimeController>();
        win.time.timebonus = 40;
        win.ui.SetActive(false);
        dialog.SetActive(true);
        Run(6);
        // Total 14400 = score 5000 + bonus 9400, the bonus coming from timebonus 40; the time
        // counter rolls down to 0.
        Assert.Equal("14400", win.obTotalScore.GetComponent<TextMesh>().text);
        Assert.Equal("9400", win.obBonusScore.GetComponent<TextMesh>().text);
        Assert.Equal("0", win.obTime.GetComponent<TextMesh>().text);
        Assert.Equal(14400, PlayerPrefs.GetInt("HighScore2"));
        Assert.Equal("14400", win.obHighScore.GetComponent<TextMesh>().text);
        Assert.True(win.ui.activeSelf);
        Assert.True(Singleton<EventBackButton>.Instance.endGameSuccess);

        // A higher stored high score of 20000 is kept, while the tally still computes the same
        // bonus.
        PlayerPrefs.SetInt("HighScore2", 20000);
        dialog.SetActive(false);
        dialog.SetActive(true);
        Run(6);
        Assert.Equal(20000, PlayerPrefs.GetInt("HighScore2"));
        Assert.Equal("20000", win.obHighScore.GetComponent<TextMesh>().text);
        Assert.Equal("9400", win.obBonusScore.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void BossResultPaysByStarsAndDifficultyAndStoresStars()
    {
        GameManager.levelScene = 4;
        GameManager.difficultLevelBoss = 2;
        GameManager.state = GameManager.State.Win;
        Gold(0);
        // Time bonus 75 is shown as the time result.
        Add<TimeController>().timebonus = 75;
        Add<AchivermentManager>().data = new TextAsset("title\t0\t0");
        Add<GoogleAnalyticManager>();
        Add<EventBackButton>();
        var dialog = new GameObject("BossResult");
        dialog.SetActive(false);
        var result = dialog.AddComponent<DialogBossCampaign>();
        (result.time, result.gold) = (Add<TextMesh>("Time"), Add<TextMesh>("GoldText"));
        (result.timeObj, result.goldObj, result.ui) = (new GameObject("T"), new GameObject("G"), new GameObject("UI"));
        result.isWin = true;
        Run(0.1f);
        dialog.SetActive(true);
        Run(2.5f);
        Assert.Equal("75", result.time.text);
        // A win at difficulty 2 pays 1300 gold, stores one star for boss 4, counts the boss kill
        // and adds 1000 to the daily boss gold.
        Assert.Equal("+1300", result.gold.text);
        Assert.Equal(1300, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("StarBoss4"));
        Assert.Equal(1, AchivermentManager.timesKillboss);
        Assert.Equal(1000, DailyTaskManager.goldBoss);

        GameManager.difficultLevelBoss = 1;
        dialog.SetActive(false);
        dialog.SetActive(true);
        Run(2.5f);
        // At difficulty 1 the same win pays only 65, and the stored star count stays 1.
        Assert.Equal("+65", result.gold.text);
        Assert.Equal(1, PlayerPrefs.GetInt("StarBoss4"));
    }

    [Fact]
    public void EndScreenButtonsReplayAdvanceAndGoHome()
    {
        Level(false);
        Add<WaitScene>();
        var confirm = Confirm();
        var restart = new GameObject("Restart");
        restart.SetActive(false);
        // Puts a button two levels below a Panel; Replay hides that grandparent panel and shows
        // the restart object.
        ButtonController OnPanel(ButtonController.Method method)
        {
            var panel = new GameObject("Panel");
            var row = new GameObject("Row");
            row.transform.parent = panel.transform;
            var button = Button(method, restart);
            button.transform.parent = row.transform;
            return button;
        }
        Run(0.2f);
        var replay = OnPanel(ButtonController.Method.Replay);
        Touch(replay);
        Assert.False(replay.transform.parent.parent.gameObject.activeSelf);
        Assert.True(restart.activeSelf);
        restart.SetActive(false);
        Touch(OnPanel(ButtonController.Method.ReplayVictory));
        Assert.True(restart.activeSelf);

        GameManager.levelScene = 5;
        // NextVictory moves from level 5 to 6 and loads ChoseLevel.
        Touch(Button(ButtonController.Method.NextVictory));
        Assert.Equal(6, GameManager.levelScene);
        Assert.Equal("ChoseLevel", Host.scene);

        GameManager.levelScene = 60;
        // At level 60 NextLevel leaves the level unchanged and goes Home.
        Touch(Button(ButtonController.Method.NextLevel));
        Assert.Equal(60, GameManager.levelScene);
        Assert.Equal("Home", Host.scene);

        // Clearing the scene shows that HomeVictory loads nothing until the rate prompt is
        // answered.
        Host.scene = null;
        GameManager.levelScene = 4;
        ItemManager.statusFirstGame = true;
        Touch(Button(ButtonController.Method.HomeVictory));
        Assert.Null(Host.scene);
        Assert.Equal("Do you like our game ? \n Rate it!", confirm.message.text);
        // Answering yes stores RateGame = 1, opens the store page and then goes Home.
        confirm.OnClickYes();
        Assert.Equal(1, PlayerPrefs.GetInt("RateGame"));
        Assert.True(Logged("Application.OpenURL market://"));
        Assert.Equal("Home", Host.scene);
    }

    /// <summary>
    /// An endless level with one chicken in an inactive wave.
    /// </summary>
    static GameObject EndlessLevel()
    {
        var root = new GameObject("Endless");
        var wave = new GameObject("Wave");
        wave.transform.parent = root.transform;
        EnemyObject("Chicken", wave).enemyOld = true;
        wave.SetActive(false);
        return root;
    }

    [Fact]
    public void EndlessRunAndLifeAreSavedAndTheWaveReadBack()
    {
        var root = EndlessLevel();
        var game = Level();
        var level = root.AddComponent<LevelManager>();
        Run(0.2f);
        level.StartEndless();
        Run(0.1f);
        // Killing the chicken advances the endless run to its next wave before saving.
        Object.FindObjectOfType<Enemy>().TakeDamage(1000);
        Run(0.1f);
        Singleton<Score>.Instance.AddPoint(120);
        Singleton<TimeController>.Instance.timebonus = 30;
        game.player.GetComponent<Player>().SetShip(2, 3);
        Singleton<LifeManager>.Instance.UpdateLife(2);
        // SaveEndless writes score, time bonus, ship, life and wave under encoded keys, which the
        // test derives with EncryptManager.decode.
        game.SaveEndless();
        Assert.Equal(120, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzALBhEO")));
        Assert.Equal(30, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzcBBAY=")));
        Assert.Equal(3, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzMHHgYZ")));
        Assert.Equal(2, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzcRGQY4DQde")));
        Assert.Equal(1, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSyQJBAY=")));
        Singleton<LifeManager>.Instance.life = 1;
        // SaveLife writes the life count on its own.
        game.SaveLife();
        Assert.Equal(1, PlayerPrefs.GetInt(EncryptManager.decode("MA4bSy8BDwY=")));

        Object.Destroy(root);
        var resumed = EndlessLevel().AddComponent<LevelManager>();
        // A fresh level resumed with StartSave reads back wave 2.
        resumed.StartSave();
        Assert.Equal(2, resumed.GetWave());
        Assert.Equal(0, resumed.GetNumOfWave());
    }

    [Fact]
    public void WaveDataIsExportedAndSpawnedBackFromIt()
    {
        // dataPath points to a new temp folder with the Resources subfolders the exporters write
        // into.
        Application.dataPath = Path.Combine(Path.GetTempPath(), "shooter-" + System.Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "DataEnemy"));
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "DataRockWave"));
        Level();
        Prefab("Stone", Add<Stone>("Stone").gameObject);
        var chickens = Add<CreateDataChicken>("WaveA");
        var source = EnemyObject("E1", chickens.gameObject);
        (source.hp, source.pointForDie, source.percentBonus, source.typeEnemy, source.timeLoop) = (7, 3, 20, 2, 2.5f);
        var rocks = new GameObject("RockA");
        var rock = Add<Stone>("R1", rocks);
        rock.transform.localPosition = new Vector3(1.5f, 18, 0);
        (rock.speed, rock.hp, rock.percentBonus) = (2, 4, 10);
        rocks.AddComponent<CreateDataRock>();
        Run(0.1f);
        // Releasing Space makes both exporters write their wave files.
        Host.ReleaseKey(KeyCode.Space);
        Run(0.1f);
        Object.Destroy(chickens.gameObject);
        Object.Destroy(rocks);
        // The written files are registered back as assets so the spawners can load them.
        Host.AddAsset("DataEnemy/WaveA", new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "DataEnemy", "WaveA.txt"))));
        Host.AddAsset("DataRockWave/RockA", new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "DataRockWave", "RockA.txt"))));

        // Spawning from the exported data must reproduce every exported field of the enemy and the
        // rock, including the rock's position.
        Add<SpawnEnemy>("WaveA");
        var spawnRock = Add<SpawnRock>("RockA");
        var enemy = Object.FindObjectOfType<Enemy>();
        Assert.Equal((7f, 3, 20, 2, 2.5f), (enemy.hp, enemy.pointForDie, enemy.percentBonus, enemy.typeEnemy, enemy.timeLoop));
        Assert.Equal(1, SpawnEnemy.count);
        var stone = spawnRock.GetComponentInChildren<Stone>();
        Assert.Equal((4f, 10, 2f), (stone.hp, stone.percentBonus, stone.speed));
        Assert.Equal(1.5f, stone.transform.position.x, 3);
        Assert.Equal(18, stone.transform.position.y, 3);
        // Removes the temp folder the export wrote.
        Directory.Delete(Application.dataPath, true);
    }
}
