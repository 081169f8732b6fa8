/*
 * Runs one enemy, from a hit that knocks it into a bouncing arc, through landing, status effects,
 * death and respawn. Update calls PreTick, which ends sleep, applies bleeding ticks and hides the
 * HP bar, then CalInGame, which fades the red hit tint and moves the bounce. SetDamage and
 * SetMenuPos start a bounce, and HP that reaches zero is acted on only when the enemy next lands.
 * Die(int) counts the kill, parks the enemy off-screen and drops coins and potions. Regen and
 * RegenAtTorch bring it back at its creation x with full HP.
 */
using UnityEngine;

public class CEnemy : CObjBase
{

    /// <summary>
    /// Set by SetCreatePos: y is the ground height a bounce lands on, and x is where Regen puts the
    /// enemy back.
    /// </summary>
    Vector2 m_OriginPos;
    bool m_bIsBounding;

    /// <summary>
    /// Seconds into the current bounce phase: below 0.3 the enemy rises, after that it falls. It is
    /// reset at each landing.
    /// </summary>
    float m_DamageCalTime;    
    /// <summary>
    /// Horizontal knockback speed in units per second. It is halved on each landing and reversed
    /// and halved at a map edge.
    /// </summary>
    float m_Speed;
    /// <summary>
    /// Bounce counter, starting at 1. It divides the rise speed, so later bounces are lower, and
    /// bouncing ends when it reaches 3.
    /// </summary>
    int m_BoundNum;

    int m_DamageUpHeight = 100;




    public int m_MobIdx = -1;


    public virtual bool bIsBoss
    {
        get
        {
            return false;
        }
    }
   
    /// <summary>
    /// The hit speed before any halving, passed to Die so drops fly out with the full knockback
    /// speed.
    /// </summary>
    float m_SpeedForItemMove;


    private CTimer m_TimerForHideHpBar = new CTimer();
    readonly float TIMEFORHIDEHPBAR = 3.0f;

    /// <summary>
    /// Counts up while the red hit tint shows, and CalInGame clears the tint after 0.05 s.
    /// </summary>
    float m_TimerForCheckDamageEffectDelete = 0;
    bool m_bIsDamageEffectColorShow = false;


    CTimer m_TimerForBleeding = new CTimer();
    CTimer m_TimerForBleedingAttack = new CTimer();
    CTimer m_TimerForSleep = new CTimer();

    /// <summary>
    /// Durations in seconds handed to the CTimer starts: sleep length, interval of the bleeding
    /// tick timer, and total bleeding length.
    /// </summary>
    float sleepTime = 4;
    float bleedingTick = 2;
    float bleedingTime = 4.5f;

    protected CMapManager m_Map;
    /// <summary>
    /// Off-screen parking spot. m_DiePos is overwritten with the death position in Die(int).
    /// </summary>
    protected Vector2 m_DiePos = new Vector2(-10000, 0);
    protected Vector2 m_HidePos = new Vector2(-10000, 0);


    /// <summary>
    /// Set by SetMenuPos, so the settling landing hands the enemy to SetSelectedEnemy instead of
    /// rolling weapon effects.
    /// </summary>
    public bool m_bIsCreateMenu = false;

    /// <summary>
    /// While true the HP bar follows the enemy's x. The hide-bar timer in PreTick clears it.
    /// </summary>
    bool m_bIsDamaged;

    protected int m_Level = 1;

    /// <summary>
    /// Setting the current value again is ignored, so the looping clip is not restarted. DIE plays
    /// no clip, because Die() stops the animation.
    /// </summary>
    public override eAction Action
    {
        set
        {
            if (value == m_Action)
                return;

            m_Action = value;
            
            if(value != eAction.DIE)
                m_Anim.Play(m_ActionName[(int)value], CAniClipManager.RepeatType.REPEAT_FOREAVER, AniEndCallback);            
        }

        get
        {
            return m_Action;
        }
    }

    /// <summary>
    /// Kill sequence for a unit that is in the world. Menu mode removes the unit from the menu
    /// spawn list and skips the total count, run mode skips item drops, and the last-kill check
    /// runs only if the killing hero is alive and ghost mode is off.
    /// </summary>
    protected virtual void Die(int speed)
    {
        if(CMapManager.m_Type != CMapManager.eMode.MEUN)
            CGameData.Instance.m_TotalKillMobCnt += 1;
        
        CGameData.Instance.m_KillMobCnt += 1;

        m_DiePos.x = m_CurPos.x;
        m_DiePos.y = m_CurPos.y + 70;

        Die();
        if (CMapManager.m_Type == CMapManager.eMode.MEUN) CMenuMobGenManager.Instance.RemoveFromGenList(this);

        CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_DIEM);
        CStaticValues.m_CoinManager.CreateDieEffect(m_DiePos);

        ClearDamageEffectColor();

        if (CMapManager.m_Type != CMapManager.eMode.RUNMODE)
            CreateItemAtDie(speed);

        if (CMapManager.m_Type != CMapManager.eMode.MEUN)
        {
            if (m_HeroKillme.Action == eAction.DIE)
                return;

            if (CStaticValues.m_MapManager.bIsGhostMode == false)
                m_Map.CheckLastMobKill(m_HeroKillme);
        }    
    }

    /// <summary>
    /// Reading this consumes a stun: the first read while stunned removes the stun effect and
    /// returns 0. Sleep also returns 0 but stays until its timer ends. Otherwise both percentages
    /// come off the integer result, for example 200 with reduction 10 and m_MobWeak 5 gives 200 -
    /// 20 - 10 = 170.
    /// </summary>
    public override long AttackPower
    {
        get
        {
            if(m_StunParticle != null)
            {
                CStaticValues.m_EffectManager.ResetEffect(m_StunParticle.gameObject);
                m_StunParticle.Stop();
                m_StunParticle = null;
                return 0;
            }
            if(m_SleepParticle != null)
            {
                return 0;
            }
            
            return m_AttackPower - (m_AttackPower * CGameData.Instance[CResurrectionItem.eType.DAMAGEREDUCTION] / 100) - (m_AttackPower * CHeroInfo.Instance.m_MobWeak / 100);
        }
    }

    public int Level
    {
        set
        {
            m_Level = value;
        }
    }

    public GameObject MapManager
    {
        set
        {
            m_Map = value.GetComponent<CMapManager>();
        }
    }

    /// <summary>
    /// Pauses the animation while the enemy's x is outside the visible range sx to ex, and resumes
    /// it inside.
    /// </summary>
    public virtual void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
    {
        if (m_CurPos.x < sx || m_CurPos.x > ex)
        {
            m_Anim.Pause();
        }
        else
        {
            m_Anim.Resume();
        }
    }

    public void ReplaceForNewGame()
    {
        Regen(eDirection.LEFT);
    }


    /// <summary>
    /// Restores origin x, full HP and IDLE, and cancels the bounce, the shown HP bar, status timers
    /// and status particles.
    /// </summary>
    void Regen(eDirection dir)
    {
        Direction = dir;

        Pos = m_OriginPos.x;
        HP = MaxHP;         
        Action = eAction.IDLE;

        m_bIsBounding = false;
        m_DamageCalTime = 0;
        
        m_HpBar.Pos = -10000;
        
        m_bIsDamaged = false;        

        m_TimerForBleeding.Stop();
        m_TimerForBleedingAttack.Stop();
        m_TimerForSleep.Stop();

        if (m_BleedingParticle != null)
        {
            m_BleedingParticle.Stop();
        }
        if(m_SleepParticle != null)
        {
            m_SleepParticle.Stop();
            m_SleepParticle = null;
        }
        if (m_StunParticle != null)
        {
            m_StunParticle.Stop();
            m_StunParticle = null;
        }
    }

    /// <summary>
    /// Only a dead enemy is revived, so a living one keeps its state.
    /// </summary>
    public void RegenAtTorch(eDirection dir)
    {
        if (Action != eAction.DIE)
            return;

        Regen(dir);
    }
   
    /// <summary>
    /// Red tint, which CalInGame removes after 0.05 s through ClearDamageEffectColor.
    /// </summary>
    protected virtual void SetDamageEffectColor()
    {
        m_Anim.SetColor(255, 0, 0, 255);
        
        m_TimerForCheckDamageEffectDelete = 0;
        m_bIsDamageEffectColorShow = true;
    }

   

    /// <summary>
    /// Places a menu mob at pos, facing the hero, with zero horizontal speed and HP from the
    /// SUPERDEFENDER table. m_DamageCalTime ends at 0.3, so the bounce skips the rise and the mob
    /// drops from pos straight to m_OriginPos.y.
    /// </summary>
    public void SetMenuPos(Vector2 pos, int level)
    {
        m_Level = level;

        m_DamageCalTime = 3.0f;

        if (pos.x < CStaticValues.m_Hero.Pos)
        {
            Direction = eDirection.RIGHT;
        }
        else
        {
            Direction = eDirection.LEFT;
        }

        m_Speed = 0;        
        m_SpeedForItemMove = m_Speed;        

        SetDamagedAfterAction();
        
        m_TimerForCheckDamageEffectDelete = 0;
        m_bIsDamageEffectColorShow = true;
        
        MaxHP = CDataManager.Instance.GetMobHp(m_Level, CDataManager.eMobType.SUPERDEFENDER);

        m_CurPos = pos;
        m_HpBar.Pos = -10000;
        m_BoundNum = 1;

        m_bIsBounding = true;


        Action = eAction.IDLE;
        m_DamageCalTime = 0.3f;
        HP = MaxHP;
        m_HpBar.HP = MaxHP;
        m_bIsCreateMenu = true;

        m_bIsDamaged = false;        
    }

    /// <summary>
    /// The particle is created only when no bleeding is running. A repeat call just restarts both
    /// timers, which extends the bleeding.
    /// </summary>
    public void StartBleeding()
    {
        if (m_TimerForBleeding.bIsPlaying == false)
        {
            m_BleedingParticle = CStaticValues.m_EffectManager.CreateBleedingEffect(transform);
        }

        m_TimerForBleeding.Start(bleedingTime);
        m_TimerForBleedingAttack.Start(bleedingTick);
    }




    /// <summary>
    /// The clock effect's end callback only writes a log line.
    /// </summary>
    public void StartTimeBomb()
    {
        CStaticValues.m_EffectManager.CreateClockEffect(this.transform, TimeBombEndCallback);
    }
    public void TimeBombEndCallback()
    {
        Debug.Log("TimeBombEndCallback");
    }





    /// <summary>
    /// Only one stun at a time. Reading AttackPower clears it.
    /// </summary>
    public void StartStun()
    {
        if (m_StunParticle != null)
            return;
        
        m_StunParticle = CStaticValues.m_EffectManager.CreateStunEffect(transform);        
    }



    /// <summary>
    /// Same pattern as bleeding. PreTick stops the particle and sets it to null when the sleep
    /// timer expires.
    /// </summary>
    public void StartSleep()
    {
        if (m_TimerForSleep.bIsPlaying == false)
        {
            m_SleepParticle = CStaticValues.m_EffectManager.CreateSleepEffect(transform);
        }
        
        m_TimerForSleep.Start(sleepTime);
    }

    /// <summary>
    /// These three spawn pickup effects at the enemy, and low mode skips them.
    /// </summary>
    public void StartRune()
    {
        if (CGameData.Instance.m_bIsLowMode == true)
            return;
        CStaticValues.m_EffectManager.CreateRuneEffect(m_CurPos);
    }

    public void StartGem()
    {
        if (CGameData.Instance.m_bIsLowMode == true)
            return;
        CStaticValues.m_EffectManager.CreateGemEffect(m_CurPos);
    }

    public void StartCoin()
    {
        if (CGameData.Instance.m_bIsLowMode == true)
            return;
        CStaticValues.m_EffectManager.CreateCoinEffect(m_CurPos);
    }

    /// <summary>
    /// Dead enemies ignore hits. Knockback speed is scaled at random: 0.7 to 1.1 in the menu and
    /// 1.3 to 1.6 elsewhere, so 500 in game becomes 650 to 800. Death is left for the landing check
    /// in CalInGame.
    /// </summary>
    public override void SetDamage(long damage, float speed)
    {
        if (HP <= 0)
            return;
        
        m_TimerForHideHpBar.Start(TIMEFORHIDEHPBAR);
        
        m_bIsDamaged = true;
        m_DamageCalTime = 0;

        if (CMapManager.m_Type == CMapManager.eMode.MEUN)
            m_Speed = speed * Random.Range(0.7f, 1.1f);
        else
            m_Speed = speed * Random.Range(1.3f, 1.6f);

        m_SpeedForItemMove = m_Speed;

        SetDamagedAfterAction();

        m_TimerForCheckDamageEffectDelete = 0;
        m_bIsDamageEffectColorShow = true;


        HP -= damage;

        m_Anim.Play(1, CAniClipManager.RepeatType.STOP);

        // Resetting to 1 makes a hit in mid-bounce start a full, high bounce again.
        m_BoundNum = 1;
    }

    /// <summary>
    /// Starts a bounce from the beginning of its rise phase.
    /// </summary>
    public override void SetDamagedAfterAction()
    {        
        m_bIsBounding = true;
        m_DamageCalTime = 0;
    }

    
    /// <summary>
    /// Sets both the ground height for landings and the respawn x.
    /// </summary>
    public void SetCreatePos(float x, float y)
    {
        m_OriginPos.x = x;
        m_OriginPos.y = y;

        m_CurPos = m_OriginPos;

        transform.localPosition = m_CurPos;

        return;
    }

    /// <summary>
    /// Placeholder stats, which SetHpByLevelAndType replaces.
    /// </summary>
    public virtual void Initialize()
    {
        Init();

        m_AttackPower = 10;
        MaxHP = 100;

        m_HpBar.Pos = -10000;

        Direction = eDirection.LEFT;        
    }

    public virtual void SetHpByLevelAndType(int level, CDataManager.eMobType type)
    {
        m_Level = level;

        // Both stats are scaled down by m_MobWeak percent, for example m_MobWeak 20 turns table HP
        // 1000 into 800.
        float mobWeak = (100 - CHeroInfo.Instance.m_MobWeak) / 100.0f;

        MaxHP = (long)(CDataManager.Instance.GetMobHp(level, type) * mobWeak);

        m_AttackPower = (long)(CDataManager.Instance.GetMobAttackDamage(level, type) * mobWeak);

        return;
    }

  
    void Start()
    {
        
	}

    /// <summary>
    /// Coins scale with theme progress, not level. In ghost or raid mode, 2 opened themes give
    /// (2+1)*4 = 12, and 150 gold efficiency makes that 18.
    /// </summary>
    public virtual void CreateItemAtDie(int speed)
    {
        int dropMoney = m_Level;

        if (CMapManager.m_Type == CMapManager.eMode.GHOSTMODE || CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
        {
            dropMoney = (CGameData.Instance.m_OpendThemeCnt + 1) * 4;
        }
        else
        {
            dropMoney = (CGameData.Instance.m_CurPlayTheme + 1) * 2;
        }
        
        CStaticValues.m_CoinManager.CreateCoin(m_CurPos, (int)(dropMoney * CHeroInfo.Instance.m_GoldEfficiency / 100.0f), speed, m_HeroKillme);
        

        if (CStaticValues.m_MapManager.bIsGhostMode == true)
            return;

        // A hero below 20% HP always gets an HP potion, otherwise the potion chance is rolled. The
        // power potion has its own independent roll.
        if ((CStaticValues.m_Hero.HP) < (CStaticValues.m_Hero.MaxHP * 0.2f))
        {
            CStaticValues.m_CoinManager.CreatePotion(m_CurPos, speed, CPotions.ePotionType.HP, m_HeroKillme);
        }
		else if (Random.Range(0f, 101f) <= CHeroInfo.Instance.m_PotionChance)
        {
            CStaticValues.m_CoinManager.CreatePotion(m_CurPos, speed, CPotions.ePotionType.HP, m_HeroKillme);
        }

		if (Random.Range(0f, 101f) <= CHeroInfo.Instance.m_SuperAttackChance)
        {
            CStaticValues.m_CoinManager.CreatePotion(m_CurPos, speed, CPotions.ePotionType.POWER, m_HeroKillme);
        }
    }

    /// <summary>
    /// Kills at once, without waiting for a landing.
    /// </summary>
    public void OneKill(float speed)
    {
        Die((int)speed);
    }

    /// <summary>
    /// Parks the enemy off-screen in the DIE state and stops its HP-bar and bleeding-tick timers.
    /// </summary>
    public void Die()
    {   
        Action = eAction.DIE;
        
        m_Anim.Stop();
        transform.localPosition = m_HidePos;
        m_HpBar.Pos = -10000;

        m_TimerForHideHpBar.Stop();
        m_TimerForBleedingAttack.Stop();
    }

    protected void ClearDamageEffectColor()
    {        
        m_bIsDamageEffectColorShow = false;

        m_Anim.SetColor(255, 255, 255, 255);

        m_TimerForCheckDamageEffectDelete = 0;
    }

    /// <summary>
    /// Runs per frame and does nothing once dead. Rise speed is m_DamageUpHeight*20*(0.2 -
    /// t)/m_BoundNum: at t = 0 on the first bounce it is 400 units/s upward. It turns negative
    /// after 0.2 s, and from 0.3 s the fall runs at 800 units/s.
    /// </summary>
    void CalInGame()
    {
        if (Action == eAction.DIE)
            return;

        if (m_bIsDamageEffectColorShow == true)
        {
            m_TimerForCheckDamageEffectDelete += Time.deltaTime;

            if (m_TimerForCheckDamageEffectDelete > 0.05f)
            {               
                ClearDamageEffectColor();
            }
        }

        if (m_bIsBounding == true)
        {
            if (m_DamageCalTime < 0.3)
            {
                m_CurPos.y += (m_DamageUpHeight * Time.deltaTime * (0.2f - m_DamageCalTime) * 20 / m_BoundNum);
            }

            else
            {
                m_CurPos.y -= (800 * Time.deltaTime);
                
                if (m_CurPos.y < m_OriginPos.y)
                {
                    m_CurPos.y = m_OriginPos.y;
                    m_DamageCalTime = 0;
                                        
                    // An enemy with no HP left dies on landing, passing the unhalved hit speed to
                    // the drops.
                    if (HP <= 0)
                    {
                        Die((int)m_SpeedForItemMove);
                        return;
                    }

                    if (m_BoundNum == 1)
                    {
                        m_HeroKillme.SetEnemyDown(this);
                    }

                    m_BoundNum += 1;
                    m_Speed /= 2;

                    m_DamageCalTime = 0;

                    // Bouncing ends on the second landing, when the counter goes from 2 to 3. Hits
                    // with zero speed, such as bleeding ticks, roll no new weapon effects.
                    if (m_BoundNum >= 3)
                    {
                        if (m_bIsCreateMenu == true)
                        {
                            m_bIsCreateMenu = false;
                            m_HeroKillme.SetSelectedEnemy(this);
                        }
                        else if (m_Speed != 0)
                        {
                            CheckHeroWeaponSpecialEffect();
                        }

                        m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);
                        m_bIsBounding = false;

                        m_Speed = 0;
                    }
                }
            }

            m_DamageCalTime += Time.deltaTime;


            float moveXpos = m_CurPos.x + (m_Speed * Time.deltaTime);

            // Within 50 units of either map edge the enemy does not move that frame, and its speed
            // reverses and halves, so 600 becomes -300.
            if (moveXpos > (CMapManager.MapWidth - 50))
            {                
                m_Speed *= -1;
                m_Speed /= 2;
            }

            else if (moveXpos < 50)
            {                
                m_Speed *= -1;
                m_Speed /= 2;
            }

            else
                m_CurPos.x = moveXpos;
                        

            transform.localPosition = m_CurPos;

            if(m_bIsDamaged == true)
                m_HpBar.Pos = m_CurPos.x;
        }

        return;
    }

    /// <summary>
    /// Expiry is checked before the tick. Each tick deals 10% of MaxHP, cut to a third in raid
    /// mode, so MaxHP 900 gives 90, or 30 in raid. The tick goes through SetDamage with speed 0,
    /// which makes the enemy hop in place.
    /// </summary>
    void CalBleeding()
    {
        if(m_TimerForBleeding.checkTimer() == true)
        {
            m_TimerForBleeding.Stop();
            m_TimerForBleedingAttack.Stop();

            m_BleedingParticle.Stop();
        }

        if(m_TimerForBleedingAttack.checkTimer() == true)
        {           
            m_BleedingParticle.PlayAtZero();

            long Damage = MaxHP / 10;

            if (CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
                Damage /= 3;
            

            Vector2 damagePos = m_CurPos;
            damagePos.x += 70;
            

            CStaticValues.m_CoinManager.CreateDamageNumber(damagePos, Damage, CDamageNumber.eDamageType.NORMAL);
            SetDamage(Damage, 0);
        }
    }

    /// <summary>
    /// Ending sleep here also sets m_SleepParticle to null, so AttackPower returns real damage
    /// again.
    /// </summary>
    public void PreTick()
    {
        if (m_TimerForSleep.checkTimer() == true)
        {
            m_TimerForSleep.Stop();

            m_SleepParticle.Stop();
            m_SleepParticle = null;
        }

        CalBleeding();

        if (m_TimerForHideHpBar.checkTimer() == true)
        {
            m_TimerForHideHpBar.Stop();
            m_HpBar.Pos = -10000;
            m_bIsDamaged = false;
        }
    }

    /// <summary>
    /// Heals 1% of MaxHP per second, capped at MaxHP, with the sum truncated to long. MaxHP 100000
    /// at a 0.02 s frame gains 20.
    /// </summary>
    public virtual float CalHpRegen()
    {
        if (Action == eAction.DIE)
            return 0;

        float HpRegen = Time.deltaTime * 0.01f;        

        long TotalHpRegen = (long)(HP + (m_MaxHP * HpRegen));

        if (TotalHpRegen >= m_MaxHP)
        {
            TotalHpRegen = m_MaxHP;
        }

        HP = TotalHpRegen;

        return TotalHpRegen;
    }

    /// <summary>
    /// PreTick runs first, so damage from a bleeding tick starts its bounce in the same frame.
    /// </summary>
    void Update()
    {
        PreTick();

        CalInGame();
    }

    /// <summary>
    /// A non-null stun or sleep particle is what marks that status as active.
    /// </summary>
    CHeroParticle m_BleedingParticle;
    CHeroParticle m_SleepParticle;
    CHeroParticle m_StunParticle;
 

    /// <summary>
    /// The hero credited with this enemy: it receives drops, the first-landing and selection calls,
    /// and the last-kill check.
    /// </summary>
    public CHero m_HeroKillme;

    /// <summary>
    /// One roll from 0 to 99 is shared by all three chances, so a roll that passes a smaller chance
    /// also passes every larger one. With bleeding 30, stun 10 and sleep 5, a roll of 7 gives
    /// bleeding and stun.
    /// </summary>
    void CheckHeroWeaponSpecialEffect()
    {
        if (HP <= 0)
            return;

        if (CMapManager.m_Type == CMapManager.eMode.MEUN)
            return;

        int randomValue = Random.Range(0, 100);

		if(CHeroInfo.Instance.m_BleedingChance > randomValue)
        {   
            StartBleeding();
        }
		if (CHeroInfo.Instance.m_StunChance > randomValue)
        {
			StartStun();
        }
		if (CHeroInfo.Instance.m_SleepChance > randomValue)
        {
			StartSleep();
        }
    }
}
