/*
 * Holds an enemy's health, firing and death handling. A pooled enemy is configured by SetInfo and
 * started by StartNew, which schedules its animation and, when isFire is set, a coroutine that
 * fires once or on repeat. Damage arrives through TakeDamage or a bullet trigger. Both subtract hp
 * and play a short hop guarded by checkTake. At zero hp, both run the same sequence of score,
 * explosion, sound, item drop and achievement counts. A boss's parent is then destroyed, while
 * other enemies pass through Des back to the pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Enemy : MonoBehaviour
{
    private static string ANIM_DAMAGE_TRIGGER = "Damage";
    public float hp;
    /// <summary>
    /// The full hp, used as the divisor for the boss health bar; Start, StartNew and UpHp reset it
    /// to the current hp.
    /// </summary>
    float maxHp;
    UbhSpaceship spaceShip;

    public bool dropBonus;
    public int percentBonus;

    /// <summary>
    /// Set while the hit hop is playing so overlapping hits do not start a second tween; EndTake
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool checkTake = false;

    public int pointForDie;

    public bool boss;
    public float timeDelayAnim;
    public GameObject hpBoss;

    //Bull
    public float speedBullet;
    public float delayStartFire;
    public bool isFire = false;
    public bool isLoop = false;
    public float timeLoop = 3;

    public bool enemyOld = false;
    public int typeEnemy = 0;

    float randomTimeShot = 0;

    void Start()
    {
        checkTake = false;
        if (boss)
            spaceShip = GetComponent<UbhSpaceship>();
        maxHp = hp;
        // A timeDelayAnim of zero falls back to an upper bound of two seconds for the random
        // animation start.
        if (timeDelayAnim == 0)
            Invoke("StartAnim", Random.Range(0.7f, 2f));
        else
            Invoke("StartAnim", Random.Range(0.7f, timeDelayAnim));
    }

    /// <summary>
    /// Raising maxHp along with hp keeps the boss bar full after the boost.
    /// </summary>
    public void UpHp(int hpUp)
    {
        hp += hpUp;
        maxHp = hp;
    }

    /// <summary>
    /// Used for pooled enemies in place of Start. timeFlyEnd is added to the firing delay, so
    /// shooting begins only after that time. The enemy needs an ImageChange on its first
    /// grandchild.
    /// </summary>
    public void StartNew(float timeFlyEnd, int color = 0)
    {
        maxHp = hp;
        transform.GetChild(0).GetChild(0).GetComponent<ImageChange>().ChangeAll(typeEnemy);
        if (timeDelayAnim == 0)
            Invoke("StartAnim", Random.Range(0.7f, 2f));
        else
            Invoke("StartAnim", Random.Range(0.7f, timeDelayAnim));
        if (isFire)
            StartCoroutine(StartFire(timeFlyEnd));
    }

    IEnumerator StartFire(float delaytime)
    {
        // For example, delayStartFire 1.5 and delaytime 2 give a first shot after 3.5 seconds.
        yield return new WaitForSeconds(delayStartFire + delaytime);
        if (isLoop)
            FireLoop();
        else
            Fire();
    }

    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire, bool isLoop, float timeLoop, int typeEnemy = 0, float randomTimeShot = 0)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        delayStartFire = delayFireStart;
        this.typeEnemy = typeEnemy;
        checkTake = false;
        // randomTimeShot is a random offset within plus or minus the given value, so firing
        // intervals differ between enemies; zero clears a pooled enemy's earlier offset.
        this.randomTimeShot = 0;
        if (randomTimeShot != 0)
        {
            this.randomTimeShot = Random.Range(-randomTimeShot, randomTimeShot);
        }
        // Keeps the repeat interval at two seconds or more. timeLoop 1.5 with a drawn offset of
        // -0.8 gives 0.7, so timeLoop becomes 2.8 and FireLoop repeats every 2.8 - 0.8 = 2
        // seconds.
        if (this.timeLoop + this.randomTimeShot < 2 && randomTimeShot != 0)
            this.timeLoop = 2 - this.randomTimeShot;
    }

    void Fire()
    {
        EBull bullet = PoolUtils.Spawn<EBull>("BullEnemy", transform.position, Quaternion.identity);
        // A nonzero speed makes the EBull move by itself and return to the pool, rather than just
        // being deactivated.
        bullet.speed = speedBullet;
    }

    void FireLoop()
    {
        // Fires at once and then every timeLoop + randomTimeShot seconds, until CancelInvoke in
        // Des stops it.
        InvokeRepeating("Fire", 0f, timeLoop + randomTimeShot);
    }

    void StartAnim()
    {
        if (transform.GetComponentInChildren<Animator>() != null)
                transform.GetComponentInChildren<Animator>().SetInteger("state", 1);
    }

    void Update()
    {
        if (boss)
        {
            if (hp < 0)
                hp = 0;
            // hp is clamped at zero so the bar scale is never negative; hp 250 of a maxHp of 1000
            // gives an x scale of 0.25.
            hpBoss.transform.localScale = new Vector3(hp / maxHp, 1, 1);
        }
    }

    /// <summary>
    /// Copies only health, drop settings and score value from another enemy; firing settings are
    /// left as they are.
    /// </summary>
    public void SetAll(Enemy ene)
    {
        hp = ene.hp;
        dropBonus = ene.dropBonus;
        percentBonus = ene.percentBonus;
        pointForDie = ene.pointForDie;
    }

    public void TakeDamage(float dmg)
    {
        // An inactive enemy, such as one already returned to the pool, ignores damage so its death
        // cannot run twice.
        if (!gameObject.activeSelf)
            return;

        EnemyFly enemyFly = GetComponent<EnemyFly>();
        if (enemyFly != null)
        {
            enemyFly.TakeDmg();
        }

        hp -= dmg;
        if (!checkTake)
            TakeDmg();
        if (hp <= 0)
        {
            if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.multiPlayer)
                GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().AddPoint(pointForDie);
            if (!boss)
                PoolUtils.Spawn("Explosion", transform.position, Quaternion.identity);
            else
                spaceShip.Explosion();
            // Falls back to the ChickenKill sound when no BossKill object exists; this is also the
            // path for every non-boss.
            if (boss && GameObject.Find("BossKill") != null)
                GameObject.Find("BossKill").GetComponent<SoundFollow>().PlaySound();
            else
                GameObject.Find("ChickenKill").GetComponent<SoundFollow>().PlaySound();
            // An active powerUp or superPower booster replaces the normal drop and is spent by
            // this one kill, with powerUp checked first.
            if (ItemManager.powerUp)
            {
                Drop(7);
                ItemManager.powerUp = false;
                AchivermentManager.coutBoosterUse++;
                Singleton<AchivermentManager>.Instance.UpdateData();
            }
            else if (ItemManager.superPower)
            {
                Drop(8);
                ItemManager.superPower = false;
                AchivermentManager.coutBoosterUse++;
                Singleton<AchivermentManager>.Instance.UpdateData();
            }
            else if (dropBonus)
                Drop();
            if (boss)
            {
                AchivermentManager.coutBossKill++;
                Singleton<AchivermentManager>.Instance.UpdateData();
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().ShakeCamera();
                // The whole parent object is destroyed; Des would return early for a boss anyway.
                Destroy(transform.parent.gameObject);
            }
            else
                Des();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Hits outside the Playing state are ignored, and the bullet is left in place.
        if (c.gameObject.tag == "bull" && GameManager.state == GameManager.State.Playing)
        {
            BulletController bu = c.gameObject.GetComponent<BulletController>();
            if (bu.GetTypeBullet() == (int)ListBullet.TypeBullet.Crit)
            {
                // Crit bullets have a 30 in 100 chance to deal their damage twice: with dmg 5, hp
                // loses 10 and the text shows 10.
                if (Random.Range(0, 100) < 30)
                {
                    hp -= bu.dmg;
                    CritTxt go = PoolUtils.Spawn<CritTxt>("EffectCrit", transform.position, Quaternion.identity);
                    go.SetText((bu.dmg * 2) + string.Empty);
                }
            }
            hp -= bu.dmg;
            if (boss)
            {
                PoolUtils.Spawn("EffBossHit", c.gameObject.transform.position + Vector3.up / 3, Quaternion.identity);
            }
            if (!checkTake)
                TakeDmg();
            if (hp <= 0)
            {
                if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.multiPlayer)
                    GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().AddPoint(pointForDie);
                if (!boss)
                    PoolUtils.Spawn("Explosion", transform.position, Quaternion.identity);
                else
                    spaceShip.Explosion();
                if (boss && GameObject.Find("BossKill") != null)
                    GameObject.Find("BossKill").GetComponent<SoundFollow>().PlaySound();
                else
                    GameObject.Find("ChickenKill").GetComponent<SoundFollow>().PlaySound();
                //drop item
                if (ItemManager.powerUp)
                {
                    Drop(7);
                    ItemManager.powerUp = false;
                    AchivermentManager.coutBoosterUse++;
                    Singleton<AchivermentManager>.Instance.UpdateData();
                }
                else if (ItemManager.superPower)
                {
                    Drop(8);
                    ItemManager.superPower = false;
                    AchivermentManager.coutBoosterUse++;
                    Singleton<AchivermentManager>.Instance.UpdateData();
                }
                else if (dropBonus)
                    Drop();
                if (boss)
                {
                    AchivermentManager.coutBossKill++;
                    Singleton<AchivermentManager>.Instance.UpdateData();
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().ShakeCamera();
                    Destroy(transform.parent.gameObject);
                }
                else
                    Des();
            }
            // The bullet is removed after every counted hit, including a killing one.
            bu.Destroy();
        }
    }

    /// <summary>
    /// Counts the kill. An enemyOld is then destroyed outright. A pooled enemy cancels its pending
    /// Invoke calls, such as a repeating Fire or StartAnim, before going back to the pool and
    /// lowering SpawnEnemy.count.
    /// </summary>
    void Des()
    {
        if (boss)
            return;
        AchivermentManager.coutChickenKill++;
        Singleton<AchivermentManager>.Instance.UpdateData();
        if (enemyOld)
        {
            Destroy(gameObject);
        }
        else
        {
            CancelInvoke();
            PoolUtils.Despawn(transform, true);
            SpawnEnemy.count--;
        }
    }

    void TakeDmg()
    {
        // A boss never gets the tween or EndTake, so for a boss checkTake stays set after the
        // first hit.
        checkTake = true;
        if (!boss)
        {
            // A DOTween jump back to the current local spot, with height 0.1, one jump and 0.2
            // seconds; then EndTake allows the next hop.
            transform.GetChild(0).DOLocalJump(transform.GetChild(0).localPosition, 0.1f, 1, 0.2f).OnComplete(EndTake);
        }
    }

    void EndTake()
    {
        checkTake = false;
    }

    void Drop(int index)
    {
        BonusController bonus = PoolUtils.Spawn<BonusController>("Bonus", transform.position, Quaternion.identity);
        bonus.SetType(index);
    }

    void Drop()
    {
        // Outside boss campaign and endless modes, fixed drops come first. Wave 9 of levels 8, 12,
        // 16 and 20 and wave 5 of level 31 each drop a set item once, and ItemManager.checkDrop
        // stops repeats.
        if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.endless)
        {
            // On wave 9 of any other level nothing returns here, so the code falls through to the
            // random drop.
            if (SingletonGame<LevelManager>.Instance.GetWave() == 9 && !ItemManager.checkDrop)
            {
                if (GameManager.levelScene == 8)
                {
                    Drop(4);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 12)
                {
                    Drop(3);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 16)
                {
                    Drop(5);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 20)
                {
                    Drop(6);
                    ItemManager.checkDrop = true;
                    return;
                }
            }
            else if (SingletonGame<LevelManager>.Instance.GetWave() == 5 && !ItemManager.checkDrop && GameManager.levelScene == 31)
            {
                Drop(3);
                ItemManager.checkDrop = true;
                return;
            }
        }
        if (dropBonus)
        {
            // Random.Range(0, 100) gives 0 to 99, so percentBonus 30 drops on 30 of 100 values; at
            // 50 or above, the drop is made a SuperPower.
            int i = Random.Range(0, 100);
            if (i < percentBonus)
            {
                BonusController bonus = PoolUtils.Spawn<BonusController>("Bonus", transform.position, Quaternion.identity);
                if (percentBonus >= 50)
                {
                    bonus.SuperPower();
                }
            }
        }

    }
}
