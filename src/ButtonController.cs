/*
 * A clickable sprite button whose action is chosen by methodName. On click it plays the optional
 * sound, restores its resting scale and uses SendMessage to call the method whose name matches the
 * enum value, so the enum member and the method are paired only by that string. The handlers read
 * and write shared static state in ItemManager and GameManager, such as item flags and counts,
 * pause, the current level and the revive-used flag. They reach gold, dialogs, ads and scene
 * loading through singletons. The inspector fields gob and gob2 mean different things depending on
 * the method chosen, and rewarded-video flows queue their reward coroutine with the ad manager
 * before the video is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour {

   /// <summary>
   /// goldPower is the price of the super item and of a gold revive, and goldSuper is the price of
   /// the shield; the other item prices are written inline in their handlers.
   /// </summary>
   public const int goldLife    = 8000;
   public const int goldPower   = 2000;
   public const int goldSuper   = 3000;

   [HideInInspector]
   public int level;
   /// <summary>
   /// Chooses which handler a click sends by name, and also selects the per-frame checks in Update
   /// and the self-hide in OnEnable.
   /// </summary>
   public Method methodName;
   /// <summary>
   /// Its role depends on methodName: the popup that Pause, Setting and ClosePopup show or hide;
   /// the indicator that Sound and Music toggle; the message target for YesPopup, NoPopup and
   /// CrossAds; or the object holding UpdateTextValue for Control and PositionDrag.
   /// </summary>
   public GameObject gob;
   public SoundFollow sound;
   public bool endless;
   public bool bossLevel;
   /// <summary>
   /// Item buttons write their count into a TextMesh under this object, and the revive flows move
   /// it to a fixed local position.
   /// </summary>
   public GameObject gob2;

   /// <summary>
   /// The resting scale, captured in Start; zero means it has not been captured yet, and OnEnable
   /// and OnDisable then leave the scale alone.
   /// </summary>
   private Vector3 saveScale = Vector3.zero;

   /// <summary>
   /// Unity stores an enum field as its integer value, so inserting or reordering members changes
   /// what existing buttons send; renaming a member breaks its pairing with the same-named method.
   /// </summary>
   public enum Method
   {
       Home,
       HomeNotAds,
       Play,
       Replay,
       NextLevel,
       Relife,
       ExitGame,
       Resume,
       Pause,
       ChoseLevel,
       Setting,
       Invite,
       LeadBoard,
       Sound,
       Music,
       ClosePopup,
       CrossAds,
       StartGame,
       ActiveLife,
       ActivePower,
       ActiveSuper,
       InApp,
       YesPopup,
       NoPopup,
       Control,
       PositionDrag,
       EndLess,
       ShopUpgrade,
       ResumeAds,
       HomeVictory,
       NextVictory,
       ReplayVictory,
       RelifeGold,
       DoubleGold,
       DailyTask,
       Achiverment,
       FreeGold,
       ActiveShied,
       ActiveBoom,
       HomeLose,
   }

	// Use this for initialization
	void Start ()
   {
       // Hover and click both scale relative to this value, so it must be read before any hover
       // enlargement has been applied.
       saveScale  = transform.localScale;
	}

   void OnEnable()
   {
       // The first OnEnable runs before Start, when saveScale is still zero, so applying it then
       // would shrink the button to nothing.
       if (saveScale != Vector3.zero)
           transform.localScale = saveScale;

       // A video-revive button hides itself once the level's single revive has been used.
       if (methodName == Method.Relife && GameManager.relifeInlevel)
       {
           gameObject.SetActive(false);
       }
   }

    void OnDisable()
   {
       // Resets a hover enlargement left over if the object was disabled while the pointer was on
       // it; before the first Start there is no resting scale yet, as in OnEnable.
       if (saveScale != Vector3.zero)
           transform.localScale = saveScale;
   }

	// Update is called once per frame
	void Update ()
   {
       // Only the Pause button listens for Escape, so one key toggles pause without every button
       // reacting to it.
       if (methodName == Method.Pause && Input.GetKeyUp(KeyCode.Escape))
       {
           if (Time.timeScale == 0)
           {
               // When time is stopped and the post-revive dialog is up, Escape must continue play
               // through ResumeAds, which also calls GameManager.Relife, rather than doing a plain
               // Resume.
               if (Singleton<DialogPauseAds>.Instance.checkShow)
                   ResumeAds();
               else
                   Resume();
           }
           else
           {
               Pause();
           }
       }

       // Once the x2Gold pref is 1 the double-gold button stays invisible and unclickable; this
       // check runs every frame.
       if (methodName == Method.DoubleGold)
           if (PlayerPrefs.GetInt("x2Gold",0) == 1)
           {
               gameObject.GetComponent<SpriteRenderer>().enabled = false;
               gameObject.GetComponent<Collider2D>().enabled = false;
           }

       // Update only turns gob on while the stored value is 0; turning it off happens in Sound and
       // Music.
       if (methodName == Method.Sound)
           if (PlayerPrefs.GetInt("Sound",0) == 0)
               gob.SetActive(true);

       if (methodName == Method.Music)
           if (PlayerPrefs.GetInt("Music",0) == 0)
               gob.SetActive(true);
	}


   public void OnMouseEnter()
   {
       // The size is set absolutely from the resting scale, so repeated enter events don't stack;
       // for example (1,1,1) becomes (1.1,1.1,1.1).
       transform.localScale = saveScale + new Vector3(0.1f,0.1f,0.1f);
   }

   public void OnMouseExit()
   {
       transform.localScale = saveScale;
   }

   /// <summary>
   /// Unity raises this only when the press and release both land on this collider.
   /// </summary>
   public void OnMouseUpAsButton()
   {
       if (sound != null)
           sound.PlaySound();
       // The scale is restored before dispatch because the handler may disable this object or load
       // another scene, leaving no later chance to undo the hover size.
       transform.localScale = saveScale;
       gameObject.SendMessage(methodName.ToString());
   }

   public void InApp()
   {
       Singleton<DialogInapp>.Instance.Show(0);
   }

   public void YesPopup()
   {
       // With DontRequireReceiver, a gob that has no OnClickYes method is ignored without an
       // error.
       gob.SendMessage("OnClickYes", null, SendMessageOptions.DontRequireReceiver);
   }

   public void NoPopup()
   {
       gob.SendMessage("OnClickNo", null, SendMessageOptions.DontRequireReceiver);
   }

   /// <summary>
   /// Works as a three-way toggle. If the item is active, clicking turns it off and returns one to
   /// stock. If it is inactive and in stock, clicking takes one. If stock is empty, a purchase
   /// offer sets it active without touching the count. For example, with numLife 2 the first click
   /// makes it active with 1 left, and the next click makes it inactive with 2 again.
   /// </summary>
   public void ActiveLife()
   {
        ImageChange img = GetComponent<ImageChange>();

        if (ItemManager.life)
        {
            ItemManager.life = false;
            img.ChangeImage(0);
            ItemManager.numLife++;
        }
        else
        {
            if (ItemManager.numLife > 0)
            {
                ItemManager.life = true;
                img.ChangeImage(1);
                ItemManager.numLife--;
            }
            else
            {
                // The callback runs only when the player confirms the purchase, after the code
                // below has already saved and labelled the count; the gold check is repeated
                // inside it because the balance can change while the dialog is open.
                Singleton<DialogBuyItem>.Instance.Show(2, 5000, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(5000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-5000);
                        ItemManager.life = true;
                        img.ChangeImage(1);
                    }
                    else
                    {
                        ShowDialog("Not enough gold.\n Buy more?", () =>
                        {
                            InApp();
                        });
                    }
                });
            }
        }
       // This runs on every branch, including the purchase-offer branch, so the stored count and
       // the xN label reflect the stock before any purchase.
       Singleton<ItemManager>.Instance.UpdateNumLife(false);
       gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numLife;
   }


   /// <summary>
   /// Wraps the confirm dialog; NoAction defaults to null, so callers that give only a Yes action
   /// get no callback on No.
   /// </summary>
   public void ShowDialog(string mes,Action YesAction, Action NoAction = null)
   {
       Singleton<DialogConfirm>.Instance.Show(mes, YesAction, NoAction);
   }
   /// <summary>
   /// Uses the same three-way toggle as ActiveLife, driving the powerUp flag and numPower, with a
   /// purchase at 1000 gold.
   /// </summary>
   public void ActivePower()
   {
       ImageChange img = GetComponent<ImageChange>();

       if (ItemManager.powerUp)
       {
           ItemManager.powerUp = false;
           img.ChangeImage(0);
           ItemManager.numPower++;
       }
       else
       {
           if (ItemManager.numPower > 0)
           {
               ItemManager.powerUp = true;
               img.ChangeImage(1);
               ItemManager.numPower--;
           }
           else
           {
               Singleton<DialogBuyItem>.Instance.Show(0, 1000, () =>
               {
                   if (Singleton<GoldInapp>.Instance.CheckGold(1000))
                   {
                       Singleton<GoldInapp>.Instance.UpdateGold(-1000);
                       ItemManager.powerUp = true;
                       img.ChangeImage(1);
                   }
                   else
                   {
                       ShowDialog("Not enough gold.\n Buy more?", () =>
                       {
                           InApp();
                       });
                   }
               });
           }
       }
       Singleton<ItemManager>.Instance.UpdateNumPower(false);
       gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numPower;
   }

   /// <summary>
   /// Same pattern, at the goldPower price.
   /// </summary>
   public void ActiveSuper()
   {
       ImageChange img = GetComponent<ImageChange>();

       if (ItemManager.superPower)
       {
           ItemManager.superPower = false;
           img.ChangeImage(0); 
           ItemManager.numSuper++;
       }
       else
       {
           if (ItemManager.numSuper > 0)
           {
               ItemManager.superPower = true;
               img.ChangeImage(1);
               ItemManager.numSuper--;
           }
           else
           {
               // A bought item only sets the flag; numSuper is not increased, so turning it off
               // later adds one to stock.
               Singleton<DialogBuyItem>.Instance.Show(1, goldPower, () =>
               {
                   if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
                   {
                       Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
                       ItemManager.superPower = true;
                       img.ChangeImage(1);
                   }
                   else
                   {
                       ShowDialog("Not enough gold.\n Buy more?", () =>
                       {
                           InApp();
                       });
                   }
               });

           }
       }
       Singleton<ItemManager>.Instance.UpdateNumSuper(false);
       gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numSuper;
   }

   /// <summary>
   /// Clears every per-run item flag and the pause flag, and restores the volume that Pause set to
   /// 0, before showing an interstitial and loading Home.
   /// </summary>
   public void Home()
   {
       ItemManager.isPause = false;
       ItemManager.activeBoom = false;
       ItemManager.activeInvi = false;
       ItemManager.life = false;
       ItemManager.powerUp = false;
       ItemManager.superPower = false;
       AudioListener.volume = 1;
       Singleton<AdmobManager>.Instance.ShowInterstitial();
       Singleton<WaitScene>.Instance.LoadScene("Home");
   }

   /// <summary>
   /// When ShowInapp returns true, the Home load is deferred to the sale dialog's close callback;
   /// otherwise it happens right after the interstitial.
   /// </summary>
   public void HomeLose()
   {
       ItemManager.isPause = false;
       ItemManager.activeBoom = false;
       ItemManager.activeInvi = false;
       ItemManager.life = false;
       ItemManager.powerUp = false;
       ItemManager.superPower = false;
       if (Singleton<AdmobManager>.Instance.ShowInapp())
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
           Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
           {
              Singleton<WaitScene>.Instance.LoadScene("Home");
           });
       }
       else
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
          Singleton<WaitScene>.Instance.LoadScene("Home");
       }
   }

   /// <summary>
   /// Loads Home straight through SceneManager with no ad and no WaitScene; NextLevel and
   /// NextVictory use it once the last level is passed.
   /// </summary>
   public void HomeNotAds()
   {
       ItemManager.activeBoom = false;
       ItemManager.activeInvi = false;
       ItemManager.life = false;
       ItemManager.powerUp = false;
       ItemManager.superPower = false;
       AudioListener.volume = 1;
       ItemManager.isPause = false;
       SceneManager.LoadScene("Home");
   }

   /// <summary>
   /// Hides the grandparent panel that holds this button, then either reloads the boss campaign
   /// scene or activates gob to restart in place; both paths clear relifeInlevel so the next
   /// attempt can revive again.
   /// </summary>
   void EndReplay()
   {
       Singleton<AdmobManager>.Instance.ShowInterstitial();
       transform.parent.parent.gameObject.SetActive(false);
       if (Singleton<GameManager>.Instance.bossCampaign)
       {
           GameManager.relifeInlevel = false;
           Singleton<WaitScene>.Instance.LoadScene("BossCampaign");
       }
       else
       {
           GameManager.relifeInlevel = false;
           gob.SetActive(true);
       }
   }

   public void Replay()
   {
       ItemManager.activeBoom = false;
       ItemManager.activeInvi = false;
       // ShowInapp decides whether a sale dialog comes first; in that case EndReplay waits for the
       // dialog's callback.
       if (Singleton<AdmobManager>.Instance.ShowInapp())
       {
           Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
           {
               EndReplay();
           });
       }
       else
       {
           EndReplay();
       }
   }

   public void NextLevel()
   {
       // Levels are capped at 60. For example, 59 becomes 60 and opens level select, while at 60
       // the player goes Home without an ad.
       if (GameManager.levelScene < 60)
       {
           // The increment happens before any dialog, so the next level is recorded even if the
           // sale dialog is still open.
           GameManager.levelScene++;
           if (Singleton<AdmobManager>.Instance.ShowInapp())
           {
               Singleton<AdmobManager>.Instance.ShowInterstitial();
               Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                {
                    Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                });
           }
           else
           {
               Singleton<AdmobManager>.Instance.ShowInterstitial();
               Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
           }
       }
       else
       {
           HomeNotAds();
       }
   }

   /// <summary>
   /// Only one revive per level, at the goldPower price.
   /// </summary>
   public void RelifeGold()
   {
       if (GameManager.relifeInlevel)
       {
           Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.",null,null);
           return;
       }

       // Gold is checked and taken before anything changes, so a short balance leaves the lose
       // screen untouched and offers the shop instead.
       if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
       {
           Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
           // The game is marked as no longer ended, so back-button handling treats the run as live
           // again.
           Singleton<EventBackButton>.Instance.endGameSuccess = false;
           // Hides the lose panel that is this button's parent.
           transform.parent.gameObject.SetActive(false);
           gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0f);
           if (endless)
           {
               // In endless mode SaveGame is set to 1 so the run is kept, while StartGame resets
               // it to 0 for a fresh run.
               PlayerPrefs.SetInt("SaveGame",1);
           }

           gob.SetActive(false);
           // While this dialog is showing, Update sends Escape to ResumeAds, which calls
           // GameManager.Relife and hides the dialog.
           Singleton<DialogPauseAds>.Instance.Show();
           Dictionary<string,object> dic = new Dictionary<string, object>();
           dic["fb_content_id"] = "Relife";
           // Reports a spend event valued at goldPower, tagged "Relife".
           SingletonGame<FBManager>.Instance.PutEventFB(Facebook.Unity.AppEventName.SpentCredits, goldPower, dic);
       }
       else
       {
           ShowDialog("Not enough gold.\n Buy more?",()=>
           {
               InApp();
           });

       }
   }

   /// <summary>
   /// Queued with the ad manager and run after the video. It repeats RelifeGold's success path
   /// without charging gold and reports a video event instead of a spend.
   /// </summary>
   IEnumerator RelifeDone()
   {
       // The zero-second wait makes the body run on a later frame instead of at the moment the
       // coroutine starts.
       yield return new WaitForSeconds(0);


       transform.parent.gameObject.SetActive(false);
       gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0f);
       Singleton<EventBackButton>.Instance.endGameSuccess = false;
       if (endless)
       {
           PlayerPrefs.SetInt("SaveGame", 1);
       }
       Singleton<DialogPauseAds>.Instance.Show();
       Dictionary<string, object> parameters = new Dictionary<string, object>();
       parameters["fb_content_id"] = "Relife";
       SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 1, parameters);
       gob.SetActive(false);
   }

   public void Relife()
   {
       // Video availability is checked before the one-revive rule, so with no video ready the
       // player sees the wait message even if the revive was already used.
       if (Singleton<AdmobManager>.Instance.CheckVideo())
       {
           if (GameManager.relifeInlevel)
           {
               Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
               return;
           }
           // The reward coroutine is registered before ShowVideo so that it is in place when the
           // video finishes.
           Singleton<AdmobManager>.Instance.AddAction(RelifeDone());
           Singleton<AdmobManager>.Instance.ShowVideo();
           // The button hides itself so it can't start a second video while the first plays.
           gameObject.SetActive(false);
       }
       else
       {
           Singleton<DialogConfirm>.Instance.Show("No Video to show \n please wait", null, null);
       }
   }


    
   /// <summary>
   /// Resets the item flags and startShip before quitting; Application.Quit has no effect in the
   /// editor.
   /// </summary>
   public void ExitGame()
   {
       ItemManager.activeBoom = false;
       ItemManager.activeInvi = false;
       ItemManager.life = false;
       ItemManager.startShip = 0;
       Application.Quit();
   }

   public void Resume()
   {
       gob.SetActive(false);
       Time.timeScale = 1;
       ItemManager.isPause = false;
       AudioListener.volume = 1;
   }

   /// <summary>
   /// Pausing is refused outside the Playing state. A timeScale of 0 freezes time-based play, and a
   /// volume of 0 mutes all audio until Resume or Home restores it.
   /// </summary>
   public void Pause()
   {
       if (GameManager.state != GameManager.State.Playing)
       {
           return;
       }
       gob.SetActive(true);
       Time.timeScale = 0;
       ItemManager.isPause = true;
       AudioListener.volume = 0;
   }

   public void Invite()
   {
       // The invite link is built from the SDK's configured app id.
       Facebook.Unity.FB.Mobile.AppInvite(new System.Uri("https://fb.me/" + Facebook.Unity.FB.AppId));
   }

   public void LeadBoard()
   {
       SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
   }

   public void Setting()
   {
       gob.SetActive(true);
   }

   public void ChoseLevel()
   {
       // Only buttons with bossLevel ticked show an interstitial before level select.
       if (bossLevel == true)
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
       }
       Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
   }

   /// <summary>
   /// Flips the stored value between 0 and 1; gob is active exactly when the stored value is 0.
   /// </summary>
   public void Sound()
   {
       if (PlayerPrefs.GetInt("Sound",0) == 0)
       {
           PlayerPrefs.SetInt("Sound",1);
           gob.SetActive(false);
       }
       else
       {
           PlayerPrefs.SetInt("Sound", 0);
           gob.SetActive(true);
       }
   }

   public void Music()
   {
       if (PlayerPrefs.GetInt("Music",0) == 0)
       {
           PlayerPrefs.SetInt("Music", 1);
           gob.SetActive(false);
           
       }
       else
       {
           PlayerPrefs.SetInt("Music", 0);
           gob.SetActive(true);
       }
   }

   public void ClosePopup()
   {
       gob.SetActive(false);
   }

   public void CrossAds()
   {
       gob.SendMessage("OnClickFloatAds",null,SendMessageOptions.DontRequireReceiver);
   }

   public void StartGame()
   {
       // Both modes set DialogItemManager.check. Only endless clears SaveGame and the revive flag
       // and loads the endless loader, while campaign play loads the normal one.
       if (endless)
       {
           DialogItemManager.check = true;
           PlayerPrefs.SetInt("SaveGame", 0);
           GameManager.relifeInlevel = false;
           Singleton<WaitScene>.Instance.LoadScene("LoadingEndLess");
       }
       else
       {
           DialogItemManager.check = true;
           Singleton<WaitScene>.Instance.LoadScene("Loading");
       }
   }

   public void Control()
   {
       // After the setting changes, the label on gob is refreshed so it shows the new value.
       Singleton<ItemManager>.Instance.ChangeDrag();
       gob.GetComponent<UpdateTextValue>().UpdateText();
   }

   public void PositionDrag()
   {
       Singleton<ItemManager>.Instance.ChangePositionDrag();
       gob.GetComponent<UpdateTextValue>().UpdateText();
   }

   public void ShopUpgrade()
   {
       Singleton<WaitScene>.Instance.LoadScene("Upgrade");
   }

   public void EndLess()
   {
       Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
   }

   /// <summary>
   /// Called from Update's Escape handling while the post-revive dialog shows; it restarts time,
   /// calls GameManager.Relife and hides the dialog.
   /// </summary>
   private void ResumeAds()
   {
       ItemManager.isPause = false;
       Time.timeScale = 1;
       Singleton<GameManager>.Instance.Relife();
       Singleton<DialogPauseAds>.Instance.Hide();
   }

   private void HomeVictory()
   {
       ItemManager.isPause = false;
       AudioListener.volume = 1;
       if (ItemManager.statusFirstGame)
       {
           // During the first game, finishing level 4, 7 or 10 asks for a rating until RateGame is
           // 1; both answers still go Home, and that path shows no interstitial or sale dialog.
           if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
           {
               if (PlayerPrefs.GetInt("RateGame", 0) == 0)
               {
                   Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                   {
                       // RateGame is set before the store opens so the prompt never returns after
                       // a Yes; a No leaves it at 0, so a later milestone asks again.
                       PlayerPrefs.SetInt("RateGame", 1);
                       Application.OpenURL("market://details?id=com.alien.shooter.galaxy.attack");
                      Singleton<WaitScene>.Instance.LoadScene("Home");
                   },
                           () =>
                           {
                              Singleton<WaitScene>.Instance.LoadScene("Home");
                           });
               }
               else
               {
                   if (Singleton<AdmobManager>.Instance.ShowInapp())
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                       Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                       {
                          Singleton<WaitScene>.Instance.LoadScene("Home");
                       });
                   }
                   else
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                      Singleton<WaitScene>.Instance.LoadScene("Home");
                   }
               }
           }
           else
           {
               if (Singleton<AdmobManager>.Instance.ShowInapp())
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                   Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                   {
                      Singleton<WaitScene>.Instance.LoadScene("Home");
                   });
               }
               else
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                  Singleton<WaitScene>.Instance.LoadScene("Home");
               }
           }
       }
       else if (Singleton<AdmobManager>.Instance.ShowInapp())
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
           Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
           {
              Singleton<WaitScene>.Instance.LoadScene("Home");
           });
       }
       else
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
          Singleton<WaitScene>.Instance.LoadScene("Home");
       }
   }

   private void NextVictory()
   {
       if (GameManager.levelScene < 60)
       {
           // Takes the same branches as HomeVictory, but every path raises levelScene by one
           // before loading level select. For example, at level 7 in the first game with RateGame
           // 0, either answer makes it 8. At 60 the player goes Home with no ad.
           if (ItemManager.statusFirstGame)
           {
               if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
               {
                   if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                   {
                       Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                       {
                           PlayerPrefs.SetInt("RateGame", 1);
                           Application.OpenURL("market://details?id=com.alien.shooter.galaxy.attack");
                           GameManager.levelScene++;
                          Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                       },
                               () =>
                               {
                                   GameManager.levelScene++;
                                  Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                               });
                   }
                   else
                   {
                       GameManager.levelScene++;
                       if (Singleton<AdmobManager>.Instance.ShowInapp())
                       {
                           Singleton<AdmobManager>.Instance.ShowInterstitial();
                           Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                           {
                              Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                           });
                       }
                       else
                       {
                           Singleton<AdmobManager>.Instance.ShowInterstitial();
                          Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                       }
                   }
               }
               else
               {
                   GameManager.levelScene++;
                   if (Singleton<AdmobManager>.Instance.ShowInapp())
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                       Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                       {
                          Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                       });
                   }
                   else
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                      Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                   }
               }
           }
           else
           {
               GameManager.levelScene++;
               if (Singleton<AdmobManager>.Instance.ShowInapp())
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                   Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                   {
                      Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
                   });
               }
               else
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                  Singleton<WaitScene>.Instance.LoadScene("ChoseLevel");
               }
           }
       }
       else
       {
           HomeNotAds();
       }
   }

   private void ReplayVictory()
   {
       // Ends the same way as EndReplay, hiding the grandparent panel and activating gob, but
       // first hides the gold object and uses the rating and sale gating of the victory flow; it
       // neither reloads the boss scene nor clears relifeInlevel.
       Singleton<GameManager>.Instance.HideGoldObj();
       if (ItemManager.statusFirstGame)
       {
           if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
           {
               if (PlayerPrefs.GetInt("RateGame", 0) == 0)
               {
                   Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                   {
                       PlayerPrefs.SetInt("RateGame", 1);
                       Application.OpenURL("market://details?id=com.alien.shooter.galaxy.attack");
                       transform.parent.parent.gameObject.SetActive(false);
                       gob.SetActive(true);
                   },
                           () =>
                           {
                               transform.parent.parent.gameObject.SetActive(false);
                               gob.SetActive(true);
                           });
               }
               else
               {
                   if (Singleton<AdmobManager>.Instance.ShowInapp())
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                       Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                       {
                           transform.parent.parent.gameObject.SetActive(false);
                           gob.SetActive(true);
                       });
                   }
                   else
                   {
                       Singleton<AdmobManager>.Instance.ShowInterstitial();
                       transform.parent.parent.gameObject.SetActive(false);
                       gob.SetActive(true);
                   }
               }
           }

           else
           {
               if (Singleton<AdmobManager>.Instance.ShowInapp())
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                   Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                   {
                       transform.parent.parent.gameObject.SetActive(false);
                       gob.SetActive(true);
                   });
               }
               else
               {
                   Singleton<AdmobManager>.Instance.ShowInterstitial();
                   transform.parent.parent.gameObject.SetActive(false);
                   gob.SetActive(true);
               }
           }
       }
       else if (Singleton<AdmobManager>.Instance.ShowInapp())
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
           Singleton<DialogSaleItem>.Instance.ShowRandom(() =>
                   {
                       transform.parent.parent.gameObject.SetActive(false);
                       gob.SetActive(true);
                   });
       }
       else
       {
           Singleton<AdmobManager>.Instance.ShowInterstitial();
           transform.parent.parent.gameObject.SetActive(false);
           gob.SetActive(true);
       }
   }

   public void DoubleGold()
   {
       if (Singleton<AdmobManager>.Instance.CheckVideo())
       {
           // The button is hidden and disabled before the video, so it can't be pressed twice; if
           // there is no video it stays usable and a connection message is shown.
           gameObject.GetComponent<SpriteRenderer>().enabled = false;
           gameObject.GetComponent<Collider2D>().enabled = false;
           Singleton<AdmobManager>.Instance.AddAction(DoubleGoldDone());
           Singleton<AdmobManager>.Instance.ShowVideo();
       }

       else
       {
           Singleton<DialogConfirm>.Instance.Show("Please check your \n internet connection", null, null);
       }
   }

   IEnumerator DoubleGoldDone()
   {
       yield return new WaitForSeconds(0);

       // Adds GameManager.goldMake to the balance once, after the video, and reports the same
       // amount as the event value; for example, with goldMake 250 the balance rises by 250.
       Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake);
       Singleton<GoldDoubleView>.Instance.RunDouble();

       Dictionary<string, object> parameters = new Dictionary<string, object>();
       parameters["fb_content_id"] = "x2 Coin";
       SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", GameManager.goldMake, parameters);
   }

   public void DailyTask()
   {
       Singleton<WaitScene>.Instance.LoadScene("DailyTask");
   }

   public void Achiverment()
   {
       Singleton<WaitScene>.Instance.LoadScene("Achivement");
   }

   /// <summary>
   /// Each completed video grants 100 gold through FreeGoldDone; with no video ready, nothing is
   /// queued.
   /// </summary>
   public void FreeGold()
   {
       if (Singleton<AdmobManager>.Instance.CheckVideo())
       {
           Singleton<AdmobManager>.Instance.AddAction(FreeGoldDone());
           Singleton<AdmobManager>.Instance.ShowVideo();
       }
       else
       {
           Singleton<DialogConfirm>.Instance.Show("No Video to show", null, null);
       }
   }

   IEnumerator FreeGoldDone()
   {
       yield return new WaitForSeconds(0);

       Singleton<GoldInapp>.Instance.UpdateGold(100);

       Dictionary<string, object> parameters = new Dictionary<string, object>();
       parameters["fb_content_id"] = "Free Coin";
       SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 100, parameters);
   }

    /// <summary>
    /// Uses the same three-way toggle as ActiveLife, driving activeBoom and numBoom, with a
    /// purchase at 4000 gold.
    /// </summary>
    public void ActiveBoom()
    {
        ImageChange img = GetComponent<ImageChange>();

        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            img.ChangeImage(0);
            ItemManager.numBoom++;
        }
        else
        {
            if (ItemManager.numBoom > 0)
            {
                ItemManager.activeBoom = true;
                img.ChangeImage(1);
                ItemManager.numBoom--;
            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(3, 4000, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(4000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-4000);
                        img.ChangeImage(1);
                        ItemManager.activeBoom = true;
                    }
                    else
                    {
                        ShowDialog("Not enough gold.\n Buy more?", () =>
                        {
                            InApp();
                        });
                    }
                });
            }
        }
        Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numBoom;
    }

   /// <summary>
   /// Drives the activeInvi flag, at the goldSuper price.
   /// </summary>
   public void ActiveShied()
   {
       ImageChange img = GetComponent<ImageChange>();

       if (ItemManager.activeInvi)
       {
           ItemManager.activeInvi = false;
           img.ChangeImage(0);
           ItemManager.numShield++;
       }
       else
       {
           if (ItemManager.numShield > 0)
           {
               ItemManager.activeInvi = true;
               img.ChangeImage(1);
               ItemManager.numShield--;
           }
           else
           {
               Singleton<DialogBuyItem>.Instance.Show(4, goldSuper, () =>
               {
                   if (Singleton<GoldInapp>.Instance.CheckGold(goldSuper))
                   {
                       Singleton<GoldInapp>.Instance.UpdateGold(-goldSuper);
                       ItemManager.activeInvi = true;
                       img.ChangeImage(1);
                   }
                   else
                   {
                       ShowDialog("Not enough gold.\n Buy more?", () =>
                       {
                           InApp();
                       });
                   }
               });

           }
       }
       // As in the other item toggles, this saves the count and relabels it on every click, before
       // any pending purchase is confirmed.
       Singleton<ItemManager>.Instance.UpdateNumShield(false);
       gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numShield;
   }
}
