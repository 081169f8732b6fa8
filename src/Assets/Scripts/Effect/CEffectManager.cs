/*
 * Keeps fixed-size pools of effect objects that are built once in Start and then reused in turn,
 * so effects are never instantiated while playing. Each pool has its own cursor: a Create method
 * takes the object at the cursor, places it or attaches it to a given transform, plays it, then
 * moves the cursor on, going back to 0 after the last slot. Reset stops every pooled effect and
 * puts the attached ones back under m_EffectLayer. CreatePet builds a pet object for the hero and,
 * for rare or unique grades, adds a looping grade effect to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CEffectManager : MonoBehaviour {
    public GameObject m_GetItemBackLayer;
    public GameObject m_EffectLayer;
    public GameObject m_BleedingObj;
    public GameObject m_ClockObj;
    public GameObject m_CoinObj;
    public GameObject m_GemObj;
    public GameObject m_RuneObj;
    public GameObject m_SleepObj;
    public GameObject m_SpiderDieObj;
    public GameObject m_StunObj;
    public GameObject m_GetItemBackObj;
    public GameObject m_SuperRunEffectObj;
    public GameObject m_DodgeFontObj; // 회피 프리팹
    public GameObject m_BlockFontObj; // 방어 프리팹
    public GameObject m_MainCamManager;
    public GameObject m_PerRareObj; // 펫 레어 이펙트 개체
    public GameObject m_PerEpicObj;  // 펫 유니크 이펙트 개체

    /// <summary>
    /// The one item-back effect now shown; CreateGetItemBack hides it before choosing the next, so
    /// at most one is visible at a time.
    /// </summary>
    private ParticleSystem m_SelectedGetItemBack;

    /// <summary>
    /// Cursors: the index of the next pooled object to reuse in each list, always kept below that
    /// list's size by the wrap in the matching Create method.
    /// </summary>
    private int m_CurDodgeNumber;
    private int m_CurBlockNumber;
    private int m_CurGetItemBackNumber;
    private int m_CurBleedingNumber;
    private int m_CurClockNumber;
    private int m_CurCoinNumber;
    private int m_CurGemNumber;
    private int m_CurRuneNumber;
    private int m_CurSleepNumber;
    private int m_CurSpiderDieNumber;
    private int m_CurStunNumber;
    private int m_CurSuperEffNumber;

    /// <summary>
    /// Pool sizes used by Start. Once a pool is used up, the oldest object is played again, so with
    /// 20 dodge texts a 21st dodge restarts the first one even if it has not finished.
    /// </summary>
    private readonly int MAX_FONTANI_CNT = 20;
    private readonly int MAX_BLEEDING_CNT = 20;
    private readonly int MAX_CLOCK_CNT = 20;                 // Clock는 최대 20개
    private readonly int MAX_COIN_CNT = 50;                  // Coin는 최대 50개
    private readonly int MAX_GEM_CNT = 10;
    private readonly int MAX_RUNE_CNT = 10;
    private readonly int MAX_SLEEP_CNT = 20;
    private readonly int MAX_SPIDERDIE_CNT = 2;
    private readonly int MAX_STUN_CNT = 10;
    private readonly int MAX_GETITEM_CNT = 10;
    private readonly int MAX_SUPPEREFF_CNT = 10;

    /// <summary>
    /// Filled only in Start; before Start runs every list is empty and the Create methods would
    /// throw on the index.
    /// </summary>
    List<CFontAni> m_DodgeFontList = new List<CFontAni>();
    List<CFontAni> m_BlockFontList = new List<CFontAni>();
    List<CHeroParticle> m_BleedingList = new List<CHeroParticle>();
    List<CHeroParticle> m_ClockList = new List<CHeroParticle>();
    List<CHeroParticle> m_CoinList = new List<CHeroParticle>();
    List<CHeroParticle> m_GemList = new List<CHeroParticle>();
    List<CHeroParticle> m_RuneList = new List<CHeroParticle>();
    List<CHeroParticle> m_SleepList = new List<CHeroParticle>();
    List<CHeroParticle> m_SpiderDieList = new List<CHeroParticle>();
    List<CHeroParticle> m_StunList = new List<CHeroParticle>();
    List<CHeroParticle> m_SuperRunEffList = new List<CHeroParticle>();
    List<ParticleSystem> m_GetItemBackList = new List<ParticleSystem>();

    /// <summary>
    /// Returns all pooled effects to idle. If Start has not run yet, the lists are empty and every
    /// loop does nothing. Cursors are left where they are.
    /// </summary>
    public void Reset()
    {
        m_SelectedGetItemBack = null;

        // Dodge and block texts are added in the same loop in Start, so both lists have the same
        // count and the dodge count can index the block list too.
        for (int n = 0; n < m_DodgeFontList.Count; n++)
        {
            m_DodgeFontList[n].Stop();
            m_BlockFontList[n].Stop();
        }

        for (int n = 0; n < m_SuperRunEffList.Count; n++)
        {
            // Super-run and item-back effects are only positioned, never attached to another
            // transform, so they are parked at x -10000 rather than reparented.
            m_SuperRunEffList[n].transform.localPosition = new Vector3(-10000, 0);
            m_SuperRunEffList[n].Stop();
        }

        for (int n = 0; n < m_GetItemBackList.Count; n++)
        {
            m_GetItemBackList[n].transform.localPosition = new Vector3(-10000, 0);
            m_GetItemBackList[n].Stop();
        }

        for (int n = 0; n < m_BleedingList.Count; n++)
        {
            m_BleedingList[n].Stop();
            // Bleeding, clock, sleep and stun effects may have been attached to other transforms
            // by their Create methods; putting them back under m_EffectLayer detaches them from
            // those transforms.
            m_BleedingList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_ClockList.Count; n++)
        {
            m_ClockList[n].Stop();
            m_ClockList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_CoinList.Count; n++)
        {
            m_CoinList[n].Stop();
            m_CoinList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_GemList.Count; n++)
        {
            m_GemList[n].Stop();
            m_GemList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_RuneList.Count; n++)
        {
            m_RuneList[n].Stop();
            m_RuneList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_SleepList.Count; n++)
        {
            m_SleepList[n].Stop();
            m_SleepList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_SpiderDieList.Count; n++)
        {
            m_SpiderDieList[n].Stop();
            m_SpiderDieList[n].transform.SetParent(m_EffectLayer.transform);
        }

        for (int n = 0; n < m_StunList.Count; n++)
        {
            m_StunList[n].Stop();
            m_StunList[n].transform.SetParent(m_EffectLayer.transform);
        }
    }

    /// <summary>
    /// Example: with 20 texts and the cursor at 19, this plays text 19 and sets the cursor to 0.
    /// </summary>
    public void CreateDodgeAni(Vector2 pos)
    {
        m_DodgeFontList[m_CurDodgeNumber].Play(pos);

        m_CurDodgeNumber++;
        if (m_CurDodgeNumber >= m_DodgeFontList.Count)
        {
            m_CurDodgeNumber = 0;
        }
    }

    public void CreateBlockAni(Vector2 pos)
    {
        m_BlockFontList[m_CurBlockNumber].Play(pos);

        m_CurBlockNumber++;
        if (m_CurBlockNumber >= m_BlockFontList.Count)
        {
            m_CurBlockNumber = 0;
        }
    }

    /// <summary>
    /// Attaches the next bleeding particle to parent at its local origin and returns it without
    /// playing it, so the caller decides when to start and stop it.
    /// </summary>
    public CHeroParticle CreateBleedingEffect(Transform parent)
    {
        CHeroParticle ret = m_BleedingList[m_CurBleedingNumber];
        ret.transform.SetParent(parent);
        ret.transform.localPosition = Vector2.zero;

        m_CurBleedingNumber++;
        // Wraps at the constant, not the list count; the two agree because Start adds exactly
        // MAX_BLEEDING_CNT particles.
        if (m_CurBleedingNumber >= MAX_BLEEDING_CNT)
        {
            m_CurBleedingNumber = 0;
        }

        return ret;
    }

    /// <summary>
    /// The clock is placed 150 units above the parent's origin, and callback is handed to the
    /// particle's Play.
    /// </summary>
    public void CreateClockEffect(Transform parent, CDelegate.VoidNoneArg callback)
    {
        m_ClockList[m_CurClockNumber].transform.SetParent(parent);
        m_ClockList[m_CurClockNumber].transform.localPosition = new Vector3(0, 150);
        m_ClockList[m_CurClockNumber].Play(callback);

        m_CurClockNumber++;
        if (m_CurClockNumber >= m_ClockList.Count)
        {
            m_CurClockNumber = 0;
        }
    }

    /// <summary>
    /// Same pattern as the clock but placed at the parent's origin. The particle is returned so the
    /// caller can stop it.
    /// </summary>
    public CHeroParticle CreateSleepEffect(Transform parent, CDelegate.VoidNoneArg callback = null)
    {
        CHeroParticle ret = m_SleepList[m_CurSleepNumber];
        ret.transform.SetParent(parent);
        ret.transform.localPosition = Vector2.zero;
        ret.Play(callback);

        m_CurSleepNumber++;
        if (m_CurSleepNumber >= m_SleepList.Count)
        {
            m_CurSleepNumber = 0;
        }

        return ret;
    }

    /// <summary>
    /// Stun sits 70 units above the parent's origin; callback is optional and goes to Play.
    /// </summary>
    public CHeroParticle CreateStunEffect(Transform parent, CDelegate.VoidNoneArg callback = null)
    {
        CHeroParticle ret = m_StunList[m_CurStunNumber];
        ret.transform.SetParent(parent);
        ret.transform.localPosition = new Vector3(0, 70);
        ret.Play(callback);

        m_CurStunNumber++;
        if (m_CurStunNumber >= m_StunList.Count)
        {
            m_CurStunNumber = 0;
        }

        return ret;
    }

    public void CreateSuperRunEffect(Vector2 pos)
    {
        // Moved up 50 units, so a call at (100, 0) plays at (100, 50) in m_EffectLayer's local
        // space; pos is a copy, so the caller's value is unchanged.
        pos.y += 50.0f;
        m_SuperRunEffList[m_CurSuperEffNumber].transform.localPosition = pos;
        m_SuperRunEffList[m_CurSuperEffNumber].Play();

        m_CurSuperEffNumber++;
        if (m_CurSuperEffNumber >= m_SuperRunEffList.Count)
        {
            m_CurSuperEffNumber = 0;
        }
    }

    /// <summary>
    /// Time.time of the last coin effect that played; 0 until the first one, which lets that first
    /// call through.
    /// </summary>
    float coinEffectCreateTime;
    public void CreateCoinEffect(Vector2 pos)
    {
        // Low mode returns before the time is stored, so skipped calls do not affect the throttle.
        if (CGameData.Instance.m_bIsLowMode == true)
        {
            //저사양모드에서는 코인이펙트를 발생시키지 않음.
            return;
        }

        //자주 발생하므로 빈도를 떨어뜨림.
        if (coinEffectCreateTime != 0.0f && (Time.time - coinEffectCreateTime) < 0.3f)
        {
            // At most one coin effect per 0.3 seconds: a call at 1.0 s plays, a call at 1.2 s is
            // dropped, and a call at 1.35 s plays.
            return;
        }
        coinEffectCreateTime = Time.time;


        m_CoinList[m_CurCoinNumber].transform.localPosition = pos;  // 코인 파티클 위치 설정
        m_CoinList[m_CurCoinNumber].Play();         // 코인 파티클 실행

        m_CurCoinNumber++;      // 코인 파티클 중첩 시 참조하는 정수 m_CurCoinNumber의 증가
        if (m_CurCoinNumber >= m_CoinList.Count)    // 참조하는 정수 m_CurCoinNumber가 최대 도달 시
        {
            m_CurCoinNumber = 0;    // 참조하는 정수 m_CurCoinNumber를 초기화
        }
    }

    /// <summary>
    /// Unlike coins, gem effects are not throttled; only low mode suppresses them.
    /// </summary>
    public void CreateGemEffect(Vector2 pos)
    {
        if(CGameData.Instance.m_bIsLowMode == true)
        {
            //저사양모드에서는 이펙트를 발생시키지 않음.
            return;
        }

        m_GemList[m_CurGemNumber].transform.localPosition = pos;
        m_GemList[m_CurGemNumber].Play(); 

        m_CurGemNumber++;
        if (m_CurGemNumber >= m_GemList.Count)
        {
            m_CurGemNumber = 0;
        }
    }

    /// <summary>
    /// Same rules as gems: skipped in low mode, otherwise taken from the rune pool in turn.
    /// </summary>
    public void CreateRuneEffect(Vector2 pos)
    {
        if (CGameData.Instance.m_bIsLowMode == true)
        {
            //저사양모드에서는 이펙트를 발생시키지 않음.
            return;
        }

        m_RuneList[m_CurRuneNumber].transform.localPosition = pos;
        m_RuneList[m_CurRuneNumber].Play();

        m_CurRuneNumber++;
        if (m_CurRuneNumber >= m_RuneList.Count)
        {
            m_CurRuneNumber = 0;
        }
    }

    public void CreateSpiderDie(Vector2 pos)
    {
        // The camera manager's local x is added, so pos.x is read as an offset from the camera.
        // With camera x 500 and pos (30, 40), the effect plays at (530, 40). The pool has only two
        // objects, so a third death restarts the first.
        pos.x += m_MainCamManager.transform.localPosition.x;
        m_SpiderDieList[m_CurSpiderDieNumber].transform.localPosition = pos;
        m_SpiderDieList[m_CurSpiderDieNumber].Play();

        m_CurSpiderDieNumber++;
        if (m_CurSpiderDieNumber >= m_SpiderDieList.Count)
        {
            m_CurSpiderDieNumber = 0;
        }
    }

    /// <summary>
    /// Stops the shown item-back and moves it to x -10000, keeping its y. It does nothing if none
    /// has been shown since Start or Reset.
    /// </summary>
    public void HideGetItemBack()
    {
        if (m_SelectedGetItemBack != null)
        {
            m_SelectedGetItemBack.Stop();
            Vector3 curPos = m_SelectedGetItemBack.transform.localPosition;
            m_SelectedGetItemBack.transform.localPosition = new Vector3(-10000, curPos.y);
        }
    }

    /// <summary>
    /// The previous background is hidden first, so calling this twice in a row leaves only the
    /// second one playing.
    /// </summary>
    public void CreateGetItemBack(Vector3 pos)
    {
        HideGetItemBack();
        m_SelectedGetItemBack = m_GetItemBackList[m_CurGetItemBackNumber];
        m_SelectedGetItemBack.transform.localPosition = pos;
        m_SelectedGetItemBack.Play();

        m_CurGetItemBackNumber++;
        // Wraps at MAX_GETITEM_CNT, which matches the list count because Start adds exactly that
        // many.
        if (m_CurGetItemBackNumber >= MAX_GETITEM_CNT)
        {
            m_CurGetItemBackNumber = 0;
        }
    }

    /// <summary>
    /// Builds every pool. Every Create method relies on this having run, because each one indexes
    /// its list.
    /// </summary>
    void Start()
    {
        // 회피, 방어 이펙트
        for (int n = 0; n < MAX_FONTANI_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_DodgeFontObj);
            obj.transform.SetParent(m_EffectLayer.transform);

            CFontAni fontAni = obj.GetComponent<CFontAni>();
            // Dodge and block texts share CFontAni; m_Block is the only setting that sets the two
            // kinds apart.
            fontAni.m_Block = false;
            m_DodgeFontList.Add(fontAni);

            GameObject blockObj = GameObject.Instantiate(m_BlockFontObj);
            blockObj.transform.SetParent(m_EffectLayer.transform);

            CFontAni blockFontAni = blockObj.GetComponent<CFontAni>();
            blockFontAni.m_Block = true;
            m_BlockFontList.Add(blockFontAni);
        }

        // 슈퍼 런 효과 관련
        for (int n = 0; n < MAX_SUPPEREFF_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_SuperRunEffectObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "superruneff_" + n;

            // Each particle gets a CHeroParticle added here, is initialised, and is parked at
            // (-8000, 10) until a Create method places it.
            CHeroParticle particle = obj.AddComponent<CHeroParticle>();
            particle.Init();
            particle.Pos = new Vector2(-8000, 10);

            m_SuperRunEffList.Add(particle);
        }

        // 아이템 획득 배경 이펙트
        for (int n = 0; n < MAX_GETITEM_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_GetItemBackObj);
            // Item-back effects go under their own layer and stay plain ParticleSystems, parked at
            // x -10000 like HideGetItemBack does.
            obj.transform.SetParent(m_GetItemBackLayer.transform);
            obj.name = "getitemBack_" + n;
            obj.transform.localPosition = new Vector3(-10000, 0);

            m_GetItemBackList.Add(obj.GetComponent<ParticleSystem>());
        }

        // 스킬 사용 시 출혈 상태에 들어갔을 때 나타나는 효과
        for (int n = 0; n < MAX_BLEEDING_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_BleedingObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "bleeing_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_BleedingList.Add(heroParticle);
        }

        // 시계 이펙트
        for (int n = 0; n < MAX_CLOCK_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_ClockObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "clock_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_ClockList.Add(heroParticle);
        }

        // 코인 이펙트
        for (int n = 0; n < MAX_COIN_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_CoinObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "coineff_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_CoinList.Add(heroParticle);
        }


        for (int n = 0; n < MAX_GEM_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_GemObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "gemeff_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_GemList.Add(heroParticle);
        }

        for (int n = 0; n < MAX_RUNE_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_RuneObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "rune_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_RuneList.Add(heroParticle);
        }

        for (int n = 0; n < MAX_SLEEP_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_SleepObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "sleep_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_SleepList.Add(heroParticle);
        }

        for (int n = 0; n < MAX_SPIDERDIE_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_SpiderDieObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "spiderDie_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_SpiderDieList.Add(heroParticle);
        }

        for (int n = 0; n < MAX_STUN_CNT; n++)
        {
            GameObject obj = GameObject.Instantiate(m_StunObj);
            obj.transform.SetParent(m_EffectLayer.transform);
            obj.name = "stun_" + n;

            CHeroParticle heroParticle = obj.AddComponent<CHeroParticle>();
            heroParticle.Init();
            heroParticle.Pos = new Vector2(-8000, 10);

            m_StunList.Add(heroParticle);
        }
    }

    /// <summary>
    /// Puts any object back under m_EffectLayer, the same step Reset applies to the attached pools.
    /// </summary>
    public void ResetEffect(GameObject obj)
    {
        obj.transform.SetParent(m_EffectLayer.transform);
    }

    /// <summary>
    /// Builds a new pet object instead of taking one from a pool. The clip path repeats the name,
    /// so petName P loads "Pets/P/P".
    /// </summary>
    public CPet CreatePet(CHero hero, string petName, CCSVDataLoader.eItemGrade grade)
    {
        //펫에 맞는 애니메이션 생성
        GameObject objPet = new GameObject();
        objPet.name = petName;
        CPet pet = objPet.AddComponent<CPet>();

        string path = "Pets/" + petName + "/" + petName;
        CAniClipManager manager = objPet.AddComponent<CAniClipManager>();
        manager.PreInstallEX(path, "Pets/" + petName, LayerMask.NameToLayer("heros"), "heros", 0, string.Empty, true);
        // Init runs after the CAniClipManager is added, so the clip manager already exists on the
        // object when the pet is set up.
        pet.Init(hero);
        // The pet is placed under the hero's parent, next to the hero rather than under it.
        pet.transform.SetParent(hero.transform.parent);


        //레어, 유니크일 경우 각각 rare, epic 이펙트 생성
        if (grade == CCSVDataLoader.eItemGrade.RARE)
        {
            // Only RARE and UNIQUE grades get an effect; for any other grade the pet is returned
            // with none. The effect is attached to the pet so it moves with it.
            GameObject perEffect = GameObject.Instantiate(m_PerRareObj);
            perEffect.transform.SetParent(objPet.transform);
            perEffect.name = "rereEffect";

            CHeroParticle particle = perEffect.AddComponent<CHeroParticle>();
            particle.Init();
            particle.PlayAtZero();
        }
        else if (grade == CCSVDataLoader.eItemGrade.UNIQUE)
        {
            GameObject perEffect = GameObject.Instantiate(m_PerEpicObj);
            perEffect.transform.SetParent(objPet.transform);
            perEffect.name = "epicEffect";

            CHeroParticle particle = perEffect.AddComponent<CHeroParticle>();
            particle.Init();
            particle.PlayAtZero();
        }

        return pet;
    }
}
