/*
 * A collectible gem with two kinds, cash and artifact, told apart by m_Type and by costume 1 on
 * the artifact. Create launches it bouncing out of a kill, while CreateForRunMode places a looping
 * one of amount 1 that tracks the hero. PlusGoods credits the matching total and returns the gem
 * to the coin manager.
 */
using UnityEngine;

public class CGemS : CCoinAndPositions
{
    public enum eGemType
    {
        CASH,
        ARTIFACT,                
    }

    public eGemType m_Type;
    
    public override void Init()
    {
        m_Anim = GetComponent<CAniClipManager>();
        m_Anim.Stop();
        m_Anim.SetLayer("coins");
        m_Anim.SetSortingLayer("coins");        
    }

    /// <summary>
    /// If Init has not run yet, the gem is parked off-screen and initialised. The artifact costume
    /// is applied here as well as at creation.
    /// </summary>
    void Start()
    {
        m_CurPos.y = m_OriginPosY;
        transform.localPosition = m_CurPos;

        if (m_Anim == null)
        {
            m_CurPos.x = -10000;
            transform.localPosition = m_CurPos;
            Init();
        }

        m_Anim.m_bIsPlayWithStart = false;

        if (m_Type == eGemType.ARTIFACT)
            m_Anim.SetCostume(0, 1);
    }

    /// <summary>
    /// Sets no bounce or speed, only position, the hero to check against, and a fixed amount of 1.
    /// </summary>
    public void CreateForRunMode(Vector2 pos, CHero hero, bool bIsRune)
    {
        Init();

        if(bIsRune == true)
            m_Type = eGemType.ARTIFACT;
        else
            m_Type = eGemType.CASH;

        if (m_Type == eGemType.ARTIFACT)
            m_Anim.SetCostume(0, 1);

        OriginPos = pos.y;

        m_Amount = 1;
        
        m_CurPos.x = pos.x;
        transform.localPosition = m_CurPos;
        
        m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);
        
        m_bIsCheckHero = true;
        m_Hero = hero;        
    }

    public override void Create(Vector2 pos, int money, int speed, int unitPos, CHero hero)
    {        
        m_Hero = hero;

        m_Amount = money;

        m_CurPos.x = pos.x;
		OriginPos = pos.y;
        transform.localPosition = m_CurPos;
                
        // Gems fly out at 50 to 70% of the drop speed and bounce 1.0 to 1.6 times the base height.
        // The sign of the speed sets which way the sprite faces.
        m_Speed = speed * Random.Range(0.5f, 0.7f);

        m_DamageUpHeight = (int)(m_ConstBoundHeight * Random.Range(1.0f, 1.6f));

        m_bIsBounding = true;
        m_DamageCalTime = 0;
        
        m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER);

        if(speed < 0)
            m_Anim.SetDirection(CAniClipManager.Direction.LEFT);
        else
            m_Anim.SetDirection(CAniClipManager.Direction.RIGHT);

        m_BoundNum = 1;
    }


    /// <summary>
    /// Cash gems add to cash and the gem count. Artifact gems add to the rune count and the
    /// artifact gem total, and each kind goes back through its own remove call.
    /// </summary>
    protected override void PlusGoods()
    {
        if (m_Type == eGemType.CASH)
        {
            CGameData.Instance.PlusCash = m_Amount;
            CGameData.Instance.m_GainGemCnt += m_Amount;

            CStaticValues.m_CoinManager.RemoveGem(this);
        }
        else
        {
            CGameData.Instance.m_GainRuneCnt += m_Amount;

            CGameData.Instance.PlusArtiGem = m_Amount;
            CStaticValues.m_CoinManager.RemoveArtiGem(this);
        }               
    }

    public override void PlaySound()
    {
        if(m_Type == eGemType.CASH)
            CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_GEM);
        else
            CStaticValues.m_SoundPlayer.PlayEffect(CSoundPlayer.eEfSndType.EST_ARTI);
    }

    /// <summary>
    /// Shows the pickup effect at the hero, then switches from the move-to-hero phase to the
    /// move-to-UI phase, restarting its timer.
    /// </summary>
    protected override void MoveToHeroNextStep()
    {
        if (m_Type == eGemType.CASH)
        {
            CStaticValues.m_EffectManager.CreateGemEffect(m_Hero.transform.localPosition);
        }
        else
        {
            CStaticValues.m_EffectManager.CreateRuneEffect(m_Hero.transform.localPosition);
        }
        
        m_bIsGoToHero = false;
        m_bIsGoToUI = true;
        m_DamageCalTime = 0;
    }


}
