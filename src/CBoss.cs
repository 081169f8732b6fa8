/*
 * A boss enemy built on CEnemy: bIsBoss is fixed to true, HP and attack scale with level and mode,
 * and every HP change is mirrored onto the hero's boss HP bar outside boss mode. Die counts the
 * kill, plays effects and calls CreateItemAtDie for a graded gear roll plus gems. It then fires
 * the map's last-kill events, or only CheckLastMobKill in boss mode.
 * CheckInCameraAndAnimationPlayOrStop shows the bar once the hero is near and pauses the animation
 * outside the visible x range.
 */
using System;
using UnityEngine;

public class CBoss : CEnemy
{

    public CBoss()
    {
    }

    public override long HP
    {
        get
        {
            
            return m_Hp;
        }
        
        set
        {
            // The boss bar gets the drop from the current HP before base.HP changes; e.g. HP 500
            // set to 480 passes MinusHP 20.
            if (CMapManager.m_Type != CMapManager.eMode.BOSSMODE)
            {
                m_HeroKillme.m_BossHpBar.MinusHP = base.HP - value;
            }
            
            base.HP = value;
            // m_Hp and the boss's own bar are kept between 0 and m_MaxHP, so overkill damage shows
            // as 0.
            if (value < 0)
            {
                value = 0;
            }
            if (value >= m_MaxHP)
            {
                value = m_MaxHP;
            }
            m_Hp = value;
            m_HpBar.HP = value;
        }
    }

    public override bool bIsBoss
    {
        get
        {
            return true;
        }
    }

    public override void CreateItemAtDie(int speed)
    {
        base.CreateItemAtDie(speed);

        if (CMapManager.m_Type == CMapManager.eMode.MAINGAME || CMapManager.m_Type == CMapManager.eMode.BOSSMODE)
        {
            // Normal
            int rand = UnityEngine.Random.Range(0, 10001);

            float uniqrand = 1000;

            uniqrand += (uniqrand * CHeroInfo.Instance.m_Lucky / 100);
            if (uniqrand > 4000)
            {
                uniqrand = 4000;
            }

            if (rand < uniqrand)
            {
                CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level);
            }
            else if (rand < (uniqrand * 2)) // Rare
            {
                CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level);
            }
            else if (m_Level > 60)
            {
                uniqrand = 1000f + 1000f * CHeroInfo.Instance.m_Lucky / 100f;
                if (uniqrand > 3000)
                {
                    uniqrand = 3000;
                }

                if (rand < uniqrand)
                {
                    CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level - 60);
                    return;
                }
                else
                {
                    CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level);
                }
            }
            else
            {
                CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level);
            }

            // Gems, 1 to 3 since the int Range excludes its maximum, are created only while fewer
            // than 10 themes separate the opened count from the current theme, and never in boss
            // mode.
            if (CGameData.Instance.m_OpendThemeCnt - CGameData.Instance.m_CurPlayTheme < 10 && CMapManager.m_Type != CMapManager.eMode.BOSSMODE)
            {
                CStaticValues.m_CoinManager.CreateGem(m_CurPos, UnityEngine.Random.Range(1, 4), speed, m_HeroKillme);
            }
        }
        else if (CMapManager.m_Type == CMapManager.eMode.RAIDMODE)
        {
            // Raid bosses drop a unique item and 2 or 3 gems on every kill.
            CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), m_Level);
            CStaticValues.m_CoinManager.CreateGem(m_CurPos, UnityEngine.Random.Range(2, 4), speed, m_HeroKillme);
        }
    }

    public override void SetHpByLevelAndType(int level, CDataManager.eMobType type)
    {
        m_Level = level;

        // m_MobWeak is a percent cut: 20 gives 0.8, applied to both HP and attack.
        float fBossWeakRate = (100 - CHeroInfo.Instance.m_MobWeak) / 100f;
        
        MaxHP = (long)(CDataManager.Instance.GetMobHp(level, type) * fBossWeakRate);
        // The multiplier grows by 1 per 200 levels through integer division; e.g. base HP 1000,
        // m_MobWeak 20 and level 450 give 800 * (3 + 2) = 4000, or 800 * 32 = 25600 in raid mode.
        if (CMapManager.m_Type != CMapManager.eMode.RAIDMODE)
        {
            MaxHP *= 3 + level / 200;
        }
        else
        {
            MaxHP *= 30 + level / 200;
        }
        m_AttackPower = (long)(CDataManager.Instance.GetMobAttackDamage(level, type) * fBossWeakRate);
    }

    public override void SetDamage(long damage, float speed)
    {
        base.SetDamage(damage, speed);
    }

    public override void CheckInCameraAndAnimationPlayOrStop(float sx, float ex)
    {
        if (this.Action == eAction.DIE)
        {
            return;
        }

        // Holds whenever the boss is less than 1000 units ahead of the hero, including when it is
        // behind, so the spider hide and the bar Show repeat on each call.
        if (m_CurPos.x - m_HeroKillme.CurPos.x < 1000 && this.Action != eAction.DIE)
        {
            if (CStaticValues.m_MapManager.m_Spider != null)
            {
                CStaticValues.m_MapManager.m_Spider.GetComponent<CSpider>().HideAtBossCombat();
            }

            if (CMapManager.m_Type != CMapManager.eMode.BOSSMODE)
            {
                m_HeroKillme.m_BossHpBar.Show(this.MaxHP);
            }
        }

        if (m_CurPos.x < sx || m_CurPos.x > ex)
        {
            m_Anim.Pause();
        }
        else
        {
            m_Anim.Resume();
        }
    }

    protected override void Die(int speed)
    {
        // Outside the main game the total kill count also rises; m_KillMobCnt rises in every mode.
        if (CMapManager.m_Type != CMapManager.eMode.MAINGAME)
        {
            CGameData.Instance.m_TotalKillMobCnt++;
        }
        CGameData.Instance.m_KillMobCnt++;

        m_DiePos.x = m_CurPos.x;
        m_DiePos.y = m_CurPos.y + 70;

        if (CMapManager.m_Type == CMapManager.eMode.MEUN)
        {
            CStaticValues.m_Hero.SetSelectedEnemy(null);
        }
        this.Die();

        CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_DIEM);

        CStaticValues.m_CoinManager.CreateDieEffect(m_DiePos);
        ClearDamageEffectColor();

        CreateItemAtDie(speed);

        if (CMapManager.m_Type != CMapManager.eMode.MEUN)
        {
            if (CMapManager.m_Type != CMapManager.eMode.BOSSMODE)
            {
                m_HeroKillme.m_MapData.AllEnemyHide();
            }
            // If the hero has also died, the last-kill events and win sound are skipped; the other
            // enemies were already hidden.
            if (m_HeroKillme.Action == eAction.DIE)
            {
                return;
            }

            if (CMapManager.m_Type != CMapManager.eMode.BOSSMODE)
            {
                m_Map.GhostLastMobKillEvent(m_HeroKillme);
                m_Map.LastMobKillEvent(m_HeroKillme);
                CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_WIN);
            }
            else
            {
                m_Map.CheckLastMobKill(m_HeroKillme);
            }
        }
    }

    public override float CalHpRegen()
    {
        if (this.Action == eAction.DIE)
        {
            return 0;
        }
        float curHp = base.CalHpRegen();
        if (m_HeroKillme != null)
        {
            // The regenerated HP is copied to the hero's boss bar, truncated to int.
            m_HeroKillme.m_BossHpBar.HP = (int)curHp;
        }

        return curHp;
    }
}
