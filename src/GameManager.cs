/*
 * Runs one gameplay scene. Start spawns a campaign level or a boss level, or begins an endless or
 * multiplayer run. Update then polls the static state field every frame and dispatches the win,
 * game-over and multiplayer outcome handlers. Each handler calls a dialog method two seconds
 * later; those methods set checkD, open a dialog once, pay gold through GoldInapp and report to
 * the achievement, daily-task and analytics managers. The static state, goldMake and levelScene
 * are shared with GoldInapp and GoldDoubleView. Relife clears checkD and checkGameOver so that a
 * later end can be handled again.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class GameManager : Singleton<GameManager> {
	public enum State {
		GameOver,
		Playing,
		StartGame,
		Pause,
		Win,
		WinMulti,
		LoseMulti,
		DontLoadMulti,
		Die
	}
	/// <summary>
	/// Static, so every class reads the same value. Start sets it to StartGame, and Update turns it
	/// into Playing two frames later.
	/// </summary>
	public static State state = State.Playing;
	public GameObject dialogWin;
	public GameObject dialogLose;
	public GameObject dialogEndless;
    /// <summary>
    /// Relife sets this to true. After that, ShowLose pays only the gold earned since the last
    /// payout, and ShowEndLess credits nothing.
    /// </summary>
    public static bool relifeInlevel = false;
    public GameObject player;
    public GameObject uiObj;
    public MultiPeerInfo peerInfo;


    /// <summary>
    /// Counts frames, not seconds, while the state is StartGame.
    /// </summary>
    float sec;
    /// <summary>
    /// The dialog methods set this once an end is shown. While it is false, Update's end handlers
    /// schedule another delayed call every frame. Relife clears it.
    /// </summary>
    private bool checkD = false;
    private bool checkWinLoseMulti = false;
    public bool endless = false;
    public bool bossCampaign = false;
    public bool multiPlayer = false;
    public GameObject titleMulti;
    /// <summary>
    /// Seconds since a lose or endless dialog opened. It grows only while checkGameOver is true,
    /// and Start resets it to zero.
    /// </summary>
    public static float timeGameOver;
    /// <summary>
    /// The last gold amount computed. ShowLose subtracts it after a relife, and GoldDoubleView
    /// reads it.
    /// </summary>
    public static int goldMake;
    /// <summary>
    /// Start reads this to pick the level prefab. Every campaign gold formula also uses it.
    /// </summary>
    public static int levelScene = 1;
    public static int difficultLevelBoss = 1;
    private bool checkGameOver = false;
    private int timecheckWL = 60;
    public GameObject obPause;

    void Start()
	{
        checkGameOver = false;
        timeGameOver = 0f;
        ItemManager.checkDrop = false;
        ItemManager.statusFirstGame = false;
        if (bossCampaign)
        {
            relifeInlevel = false;
            // For levelScene 2 and difficultLevelBoss 3 this loads
            // "DataBossCampaign/LevelBoss2-3". If no such resource exists, Load returns null and
            // Instantiate throws.
            var boss = (GameObject)Resources.Load("DataBossCampaign/LevelBoss" + levelScene+"-"+ difficultLevelBoss);
            Instantiate(boss, Vector3.zero, Quaternion.identity);
        }
        else
        {
            if (!endless)
            {
                relifeInlevel = false;
                // The prefab path is a prefix decoded at runtime followed by the level number.
                var level = (GameObject)Resources.Load(EncryptManager.decode("LwobSw8=") + levelScene);
                Instantiate(level, Vector3.zero, Quaternion.identity);
            }
            else
            {
                // Endless runs load no level prefab here. Instead, a method named by a decoded
                // string is invoked one second later.
                Invoke(EncryptManager.decode("MBsMXBctBwcHAB1d"), 1f);
            }
        }
        // StartGame keeps GoldInapp from sliding out until Update switches the state to Playing.
        state = State.StartGame;
		AdmobManager.Instance.RequestInterstitial();
        AdmobManager.Instance.RequestVideo();
    }
    /// <summary>
    /// Hiding titleMulti makes any second call return at once. DontLoadMulti blocks a start after
    /// the opponent search has given up.
    /// </summary>
    public void StartMulti()
    {
        if(!titleMulti.activeSelf || state == State.DontLoadMulti)
        {
            return;
        }
      
        titleMulti.SetActive(false);
        LevelManager.Instance.StartEndless();
        AchivermentManager.timesPlayPVP++;
        AchivermentManager.Instance.UpdateData();
        StopCoroutine(WaittingForOpponent());
    }
    /// <summary>
    /// Gives the peer 30 seconds to finish loading. If it has not, GoldBack is called, the room is
    /// left, and either dialog button loads the EndLessChose scene.
    /// </summary>
    IEnumerator WaittingForOpponent()
    {
        yield return new WaitForSeconds(30);
        if (!MultiPlayerController.Instance.peerLoadDone) {
            MultiPlayerController.Instance.GoldBack();
            // With DontLoadMulti set, StartMulti, ShowWinMulti and ShowLoseMulti ignore later
            // calls.
            state = State.DontLoadMulti;
            MultiPlayerController.Instance.LeaveRoom();
            DialogConfirm.Instance.Show("Unable to find \n a matching opponent", delegate
            {
                WaitScene.Instance.LoadScene("EndLessChose");
            },delegate
            {
                WaitScene.Instance.LoadScene("EndLessChose");
            });
        }
    }
    /// <summary>
    /// In multiplayer this first reports that loading is done. It then treats a missing peer as a
    /// disconnect, starts at once if the peer has loaded, or shows the waiting title and starts the
    /// 30-second timer. Single-player reads a saved flag: 0 starts a new run, and any other value
    /// restores the run written by SaveEndless.
    /// </summary>
    void StartEndless()
    {
        if (multiPlayer)
        {
            MultiPlayerController.Instance.LoadingSuccess();
            ItemManager.loadSuccess = true;
            if (!MultiPlayerController.Instance.peerConnect)
            {
                CheckPeerDisconnect();
            }
            else if (MultiPlayerController.Instance.peerLoadDone)
            {
                // StartMulti starts only from the waiting title.
                titleMulti.SetActive(true);
                StartMulti();
            }
            else
            {
                titleMulti.SetActive(true);
                StartCoroutine(WaittingForOpponent());
            };
        }
        else
        {
            // SaveEndless sets this flag to 1, and both this method and ShowEndLess set it back to
            // 0. A saved run is therefore restored only once.
            if (PlayerPrefs.GetInt(EncryptManager.decode("MA4bSyQJBAY=") ) == 0)
            {
                Debug.Log("Start New");
                LevelManager.Instance.StartEndless();
            }
            else
            {
                //score
                Score.Instance.AddPoint(PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzALBhEO") , 0));
                //time
                TimeController.Instance.timebonus = PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzcBBAY=") , 0);
                //ship

                ///power

                Player.Instance.SetShip(PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzcRGQY4DQde") , 0) ,PlayerPrefs.GetInt(EncryptManager.decode("MA4bSzMHHgYZ"), 0));
                // life
                LifeManager.Instance.UpdateLife(PlayerPrefs.GetInt(EncryptManager.decode("MA4bSy8BDwY="), 0));
                // The flag is cleared before the run continues. A quit without a new SaveEndless
                // then starts a fresh run next time.
                PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 0);


                PowerController.Instance.UpdateText();


                // item active
                if(PlayerPrefs.GetInt("ActiveItemBoom", 0) == 1)
                {
                    // Only the on state is restored. A stored 0 leaves the static flag as it was.
                    ItemManager.activeBoom = true;
                }
                if (PlayerPrefs.GetInt("ActiveItemInvi", 0) == 1)
                {
                    ItemManager.activeInvi = true;
                }
                if (PlayerPrefs.GetInt("ActiveLife", 0) == 1)
                {
                    ItemManager.life = true;
                }
                // The restored run always starts with the player alive.
                LifeManager.Instance.isDie = false;
                LevelManager.Instance.StartSave();
            }

        }

        
    }

    /// <summary>
    /// Only a single-player game in the Playing state is paused: time stops, the pause object is
    /// shown and audio is muted.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if(!multiPlayer && GameManager.state == State.Playing)
            {
                obPause.SetActive(true);
                Time.timeScale = 0;
                ItemManager.isPause = true;
                AudioListener.volume = 0;
                
            }
            
        }
    }
    /// <summary>
    /// Returns power 1 when no Player object is found in the scene.
    /// </summary>
    public int GetLevelBullPlayer()
    {
        if (FindObjectOfType<Player>() == null)
        {
            return 1;
        }
        return Player.Instance.GetPower();
    }
    /// <summary>
    /// Undoes the end of a run. The state goes back to Playing, the player reappears at local (0,
    /// -400, 0), and the UbhTimer that GameOver paused resumes. checkD and checkGameOver are
    /// cleared so Update can handle a later end and the game-over timer stops.
    /// </summary>
    public void Relife()
    {
        ShowUiObj();
        HideGoldObj();

        state = State.Playing;
        player.transform.localPosition = new Vector3(0f, -400f, 0f);
        player.SetActive(true);
        Player.Instance.Relife();
        
        if (endless)
        {
            LifeManager.Instance.isDie = false;
        }
        relifeInlevel = true;
        UbhSingletonMonoBehavior<UbhTimer>.Instance.Resume();
        checkD = false;
        checkGameOver = false;
        
        
    }
    public void EndRelife()
    {
       
    }

    /// <summary>
    /// Returns without writing anything when no Player exists. Otherwise it writes the score, time
    /// bonus, wave, wave count, power, life, ship and item flags, then sets the flag that
    /// StartEndless checks.
    /// </summary>
    public void SaveEndless()
    {
        if(FindObjectOfType<Player>() == null)
        {
            return;
        }
        //Score
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzALBhEO"), Score.Instance.score);
        //Time
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzcBBAY="), TimeController.Instance.timebonus);
        //level
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzQJHwY="), LevelManager.Instance.GetWave());
        // so wave
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSy0dBCwNMg9YFg=="), LevelManager.Instance.GetNumOfWave());
        // power
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzMHHgYZ"), Player.Instance.GetPower());

        SaveLife();
        // ship
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzcRGQY4DQde") , Player.Instance.GetTypeShip());
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);

        PlayerPrefs.SetInt("ActiveItemBoom", ItemManager.activeBoom ? 1 : 0);
        PlayerPrefs.SetInt("ActiveItemInvi", ItemManager.activeInvi ? 1 : 0);
        PlayerPrefs.SetInt("ActiveLife", ItemManager.life ? 1 : 0);
    }
    public void SaveLife()
    {
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSy8BDwY="), LifeManager.Instance.life);
    }

    /// <summary>
    /// End handlers are polled every frame rather than fired once, so they depend on checkD to stop
    /// repeating.
    /// </summary>
    private void Update()
	{
        if (checkGameOver)
        {
            timeGameOver += Time.deltaTime;
        }
        if (state == State.StartGame)
        {
            // sec++ adds one per frame, so StartGame lasts two frames.
            sec++;
            if (sec >= 2f)
            {
                state = State.Playing;
                sec = 0;
            }
        }
        if (state == State.Win)
        {
            Win();
        }
        if (state == State.GameOver)
        {
            GameOver();
        }
        if (state == State.WinMulti)
        {
            WinMulti();
        }
        if (state == State.LoseMulti)
        {
            LoseMulti();
        }

        


    }

   

    /// <summary>
    /// Runs every frame while the state is Win. Until checkD turns true, each frame schedules
    /// another by-name call two seconds out.
    /// </summary>
    private void Win()
    {
        if (!checkD)
        {
            Time.timeScale = 1;
            Invoke(EncryptManager.decode("MAcCWTQBBw=="), 2f);
        }
    }
    private void ShowWin()
    {
        checkD = true;
        if (!dialogWin.activeInHierarchy)
        {
            Time.timeScale = 1;
            dialogWin.SetActive(true);
            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Campaign_W, "Android:" + levelScene + EncryptManager.decode("Q089TxAbDAdLS05+HB8KHVRfUg==") + Player.Instance.GetComponent<PlayerController>().levelBull + EncryptManager.decode("Q0FNDjcBBAZLXw==") + TimeController.Instance.timebonus);
            if (!bossCampaign)
            {
                // A first clear requires levelScene to equal the value stored under the decoded
                // key (default 1) and to be at most 60. It pays 1000 + 100 × (levelScene − 1), so
                // level 5 pays 1400, doubled when x2Gold is 1.
                if (levelScene == PlayerPrefs.GetInt(EncryptManager.decode("LwobSw8="), 1) && levelScene <= 60)
                {
                    ItemManager.statusFirstGame = true;
                    // Every fourth level stores itself as both LevelBoss and LevelBossSee.
                    if (levelScene % 4 == 0)
                    {
                        PlayerPrefs.SetInt("LevelBoss", levelScene);
                        PlayerPrefs.SetInt("LevelBossSee", levelScene);
                        ItemManager.Instance.UpdateValueBoss();
                    }
                    goldMake = 1000 + 100 * (levelScene - 1);

                    if (PlayerPrefs.GetInt("x2Gold") == 1)
                    {
                        goldMake = 2 * goldMake;
                    }

                    // ShowGold waits two seconds before crediting, so the dialog opens first.
                    StartCoroutine(ShowGold(goldMake));
                    // Level 60 still pays, but it is not counted toward the campaign achievement
                    // or posted.
                    if (levelScene < 60 && !bossCampaign)
                    {
                        AchivermentManager.levelPassCampaignMode += 1;
                        AchivermentManager.Instance.UpdateData();
                        GPSManager.Instance.PutLevel(levelScene);
                        Dictionary<string, object> param = new Dictionary<string, object>();
                        param["fb_content_id"] = "Campaign";
                        param["fb_level"] = AchivermentManager.levelPassCampaignMode;
                        FBManager.Instance.PutEventFB("fb_mobile_level_achieved", 1f, param);
                    }
                }
                else
                {
                    // A replay pays a tenth of the first-clear amount plus (10 + levelScene) for
                    // each wave past the first. Level 5 reaching wave 3 pays 140 + 15 × 2 = 170.
                    goldMake = (1000 + 100 * (levelScene - 1)) / 10;
                    goldMake += (10 + levelScene) * (LevelManager.Instance.GetWave() - 1);

                    if (PlayerPrefs.GetInt("x2Gold") == 1)
                    {
                        goldMake = 2 * goldMake;
                    }
                    StartCoroutine(ShowGold(goldMake));
                }
                // Clears the one-run item boosts so the next level starts without them.
                ItemManager.startShip = 0;
                ItemManager.activeBoom = false;
                ItemManager.activeInvi = false;
                AchivermentManager.timesVictoryCampaign += 1;
                AchivermentManager.Instance.UpdateData();
                
                ItemManager.life = false;

                DailyTaskManager.UpdateData(goldMake);
            }


            HideUiObj();
            player.SetActive(false);
        }


    }
    /// <summary>
    /// Credits the amount and rolls the balance. GoldUp below writes the amount into the text
    /// instead.
    /// </summary>
    IEnumerator ShowGold(int goldUp)
    {
        yield return new WaitForSeconds(2f);
        GoldInapp.Instance.UpdateGold(goldUp);
    }
    IEnumerator GoldUp(int gold)
    {
        yield return new WaitForSeconds(2f);
        GoldInapp.Instance.ShowGoldUp(gold);
    }
    /// <summary>
    /// Sums 1 through n recursively, so GetSumDown(4) = 10. Zero or a negative n gives 0, and each
    /// step adds one call frame.
    /// </summary>
    int GetSumDown(int n)
    {
        if(n <= 0)
        {
            return 0;
        }

        return GetSumDown(n - 1) + n;
    }

    /// <summary>
    /// Pays 10 × wave + 2 × GetSumDown(wave − 1), so wave 5 pays 50 + 2 × 10 = 70, doubled with
    /// x2Gold. After a relife, or in a boss campaign, the amount is still reported to daily tasks
    /// but not credited.
    /// </summary>
    void ShowEndLess()
    {
        checkD = true;
        if (!dialogEndless.activeInHierarchy)
        {
            Time.timeScale = 1;
            checkGameOver = true;
            dialogEndless.SetActive(true);
            HideUiObj();
            // Clears the restore flag so an ended run cannot be resumed.
            PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 0);
            goldMake = 10 * LevelManager.Instance.GetWave() + 2 * GetSumDown(LevelManager.Instance.GetWave() - 1);
            if (PlayerPrefs.GetInt("x2Gold") == 1)
            {
                goldMake = 2 * goldMake;
            }
            if (!relifeInlevel && !bossCampaign)
            {
                StartCoroutine(ShowGold(goldMake));
                AchivermentManager.timesPlayEndless += 1;
            }

            // Records a new best wave only when it is strictly higher.
            if(AchivermentManager.maxWavePassEndless < LevelManager.Instance.GetWave())
            {
                AchivermentManager.maxWavePassEndless = LevelManager.Instance.GetWave();
                AchivermentManager.Instance.UpdateData();
                GPSManager.Instance.PutHighestWave(LevelManager.Instance.GetWave());
            }
            DailyTaskManager.UpdateData(0, goldMake);

            
            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Endless, "Android:"+ LevelManager.Instance.GetWave() + EncryptManager.decode("Q0FNDjcBBAZLXw==") + TimeController.Instance.timebonus);
        }


    }
    void ShowLose()
    {
        checkD = true;
        if (!dialogLose.activeInHierarchy)
        {
            Time.timeScale = 1;
            dialogLose.SetActive(true);
            checkGameOver = true;
            HideUiObj();
            if (!bossCampaign)
            {
                if (levelScene % 4 == 0)
                {
                    // The boss counts as seen when a fourth level reaches wave 10, or level 4
                    // reaches wave 9, and ItemManager.lvBoss is below this level.
                    if (LevelManager.Instance.GetWave() == 10 || (LevelManager.Instance.GetWave() == 9 && levelScene == 4))
                    {
                        if (ItemManager.lvBoss < levelScene)
                        {
                            PlayerPrefs.SetInt("LevelBossSee", levelScene);
                            ItemManager.Instance.UpdateValueBoss();
                        }
                    }
                }
               
                ItemManager.powerUp = false;
                ItemManager.superPower = false;
                ItemManager.life = false;
                ItemManager.startShip = 0;
                // gold 
                int goldUp = (10 + levelScene) * (LevelManager.Instance.GetWave() - 1);
                if (PlayerPrefs.GetInt("x2Gold") == 1)
                {
                    goldUp = 2 * goldUp;
                }
                // After a relife, only the difference from the previous payout is credited. On
                // level 3, losing at wave 4 pays 13 × 3 = 39; after a relife, losing at wave 6
                // pays 65 − 39 = 26. goldMake then holds the new total.
                if (!relifeInlevel)
                {
                    StartCoroutine(ShowGold(goldUp));
                }
                else
                {
                    StartCoroutine(ShowGold(goldUp - goldMake));
                }
                goldMake = goldUp;


                DailyTaskManager.UpdateData(goldMake);

                GoogleAnalyticManager.Instance.ReportEvent(EventCategory.Campaign_L, "Android:" + levelScene + EncryptManager.decode("Q08hQRANSU0=") + LevelManager.Instance.GetWave() + EncryptManager.decode("Q0FNDjcBBAZLXw==") + TimeController.Instance.timebonus);
            }


        }


    }
    public void HideGoldObj()
    {
        
    }
    /// <summary>
    /// Slides the HUD to local Y −2.5 over one second. ShowUiObj slides it back to 0.
    /// </summary>
    void HideUiObj()
    {
        uiObj.transform.DOLocalMoveY(-2.5f, 1);
    }
    void ShowUiObj()
    {
        uiObj.transform.DOLocalMoveY(0, 1);
    }

    /// <summary>
    /// Pauses the UbhTimer and, while checkD is false, schedules a by-name call two seconds out.
    /// The decoded name differs for endless and campaign. This repeats every frame until checkD
    /// turns true.
    /// </summary>
    private void GameOver()
    {
        if (!checkD)
        {
            Time.timeScale = 1;
            UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
            if (endless)
            {
                Invoke(EncryptManager.decode("MAcCWSYGDS8OFh0="), 2f);
            }
            else
            {
                Invoke(EncryptManager.decode("MAcCWS8HGgY="), 2f);
            }
        }

    }
    



    /// <summary>
    /// Compares the given wave and time with the local wave and LifeManager time. A lower wave, or
    /// the same wave with less time, is a local win. Otherwise a dead local player who is not ahead
    /// loses, and any other case starts the countdown.
    /// </summary>
    public void CheckWinLose(int wave,int timeInWave)
    {
        if (wave < LevelManager.Instance.GetWave() || (wave == LevelManager.Instance.GetWave() && timeInWave < LifeManager.Instance.getTimeInWave()))
        {
            ShowWinMulti();
            return;
        }
        if (LifeManager.Instance.isDie && wave >= LevelManager.Instance.GetWave())
        {
            ShowLoseMulti();
        }
        else
        {
            MultiWinLoseController.Instance.StartCoutDown();
        }
    }


    /// <summary>
    /// Makes the same comparison against MultiPeerInfo. A tie in time counts as a loss.
    /// </summary>
    public void CheckWinLoseThis(int wave, int timeInWave)
    {
        if (wave < MultiPeerInfo.Instance.getWave() || (wave == MultiPeerInfo.Instance.getWave() && timeInWave <= MultiPeerInfo.Instance.getTimeInWave()))
        {
            ShowLoseMulti();
        }
        else
        {
            MultiWinLoseController.Instance.StartCoutDown();
        }
    }
    /// <summary>
    /// The first of win, lose or failed load sticks. Later calls leave the state unchanged, and
    /// Update's matching handler takes over.
    /// </summary>
    public void ShowWinMulti()
    {
        if (state == State.WinMulti || state == State.LoseMulti || state == State.DontLoadMulti)
        {
            return;
        }
        state = State.WinMulti;



    }
    /// <summary>
    /// Does nothing once an outcome is set, the local player has died, or the peer has died. If the
    /// peer is more than 9 waves ahead, the local player loses: peer 15 against local 5 gives 6
    /// &gt; 5. A peer still at wave 1 with zero time counts as never loaded and gets the
    /// refund-and-leave path. Any other disconnect is a local win.
    /// </summary>
    public void CheckPeerDisconnect()
    {
        if (state == State.WinMulti || state == State.LoseMulti || state == State.Die || MultiPeerInfo.Instance.peerDie)
        {
            return;
        }

        if (MultiPeerInfo.Instance.getWave() - 9 > LevelManager.Instance.GetWave())
        {
            state = State.LoseMulti;
        }
        else
        {
            if(MultiPeerInfo.Instance.getWave() == 1 && MultiPeerInfo.Instance.getTimeInWave() == 0)
            {
                MultiPlayerController.Instance.GoldBack();
                state = State.DontLoadMulti;
                MultiPlayerController.Instance.LeaveRoom();
                DialogConfirm.Instance.Show("Unable to find \n a matching opponent", delegate
                {
                    WaitScene.Instance.LoadScene("EndLessChose");
                }, delegate
                {
                    WaitScene.Instance.LoadScene("EndLessChose");
                });
            }
            else
            {
                DialogConfirm.Instance.Show("An opponent is \n disconnected", null, null);
                state = State.WinMulti;
            }
            



        }
    }
    public void ShowLoseMulti()
    {
        if (state == State.WinMulti || state == State.LoseMulti || state == State.DontLoadMulti)
        {
            return;
        }
        state = State.LoseMulti;


    }
    /// <summary>
    /// Ranks by wave, then by time. An equal wave with peer time greater than or equal to the local
    /// time is a loss.
    /// </summary>
    public void CheckEndGame()
    {
        if (MultiPeerInfo.Instance.getWave() > LevelManager.Instance.GetWave() || (MultiPeerInfo.Instance.getWave() == LevelManager.Instance.GetWave() && MultiPeerInfo.Instance.getTimeInWave() >= LifeManager.Instance.getTimeInWave()))
        {
            ShowLoseMulti();
        }
        else
        {
            ShowWinMulti();
        }
    }
    /// <summary>
    /// Like Win, this schedules ShowVictoryMulti every frame until checkD is set. The dialog check
    /// limits it to one payout.
    /// </summary>
    public void WinMulti()
    {
		if (!checkD){
            Invoke("ShowVictoryMulti", 2f);
        }
    }
    public void StopCoutDown()
    {
        MultiWinLoseController.Instance.StopCoutDown();
    }
    /// <summary>
    /// Pays 10 × (wave − 1) + 3 × GetSumDown(wave − 1) plus twice ItemManager.goldMulti; at wave 4
    /// the base is 30 + 18 = 48. While the state is WinMulti, GoldInapp.ShowGoldUp shows the amount
    /// without the goldMulti part.
    /// </summary>
    public void ShowVictoryMulti()
    {
        checkD = true;
        if (!dialogWin.activeInHierarchy)
        {
            StopCoutDown();
            dialogWin.SetActive(true);
 
            int winGold = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * GetSumDown(LevelManager.Instance.GetWave() - 1);
            winGold += ItemManager.goldMulti * 2;
            DailyTaskManager.UpdateData(0,0,0, winGold);
            StartCoroutine(GoldUp(winGold));
            HideUiObj();
            player.SetActive(false);
            PlayerPrefs.SetInt("WinMulti", PlayerPrefs.GetInt("WinMulti",0) + 1);

            GPSManager.Instance.PutPvP();
            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.PVP_W, LevelManager.Instance.GetWave() + "---W=" + ItemManager.Instance.GetWL(true) + "---L=" + ItemManager.Instance.GetWL(false));

            ItemManager.loadSuccess = false;
            ItemManager.peerLoadSuccess = false;

            // MultiPlayerController.SendLose is called last, after the local win has been
            // recorded.
            MultiPlayerController.Instance.SendLose();
        }
    }

    /// <summary>
    /// Pauses UbhTimer and schedules ShowFailMulti every frame until checkD is set.
    /// </summary>
    public void LoseMulti()
    {
		if (!checkD){
            UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
            Invoke("ShowFailMulti", 2f);
        }

    }
    /// <summary>
    /// Uses the same base formula as ShowVictoryMulti, without the goldMulti bonus. It adds one to
    /// the LoseMulti count in PlayerPrefs and leaves the room.
    /// </summary>
    public void ShowFailMulti()
    {
        checkD = true;
        if (!dialogLose.activeInHierarchy)
        {
            StopCoutDown();
            dialogLose.SetActive(true);
            PlayerPrefs.SetInt("LoseMulti", PlayerPrefs.GetInt("LoseMulti", 0) + 1);

            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.PVP_L, LevelManager.Instance.GetWave() + "---W=" + ItemManager.Instance.GetWL(true) + "---L=" + ItemManager.Instance.GetWL(false));
            int winGold = 10 * (LevelManager.Instance.GetWave() - 1) + 3 * GetSumDown(LevelManager.Instance.GetWave() - 1);
            DailyTaskManager.UpdateData(0, 0, 0, winGold);
            StartCoroutine(GoldUp(winGold));
            HideUiObj();
            ItemManager.loadSuccess = false;
            ItemManager.peerLoadSuccess = false;

            GPSManager.Instance.PutPvP();


            MultiPlayerController.Instance.LeaveRoom();
        }


    }


}
