/*
 * Runs a spider that drops into view at intervals, can be tapped or auto-killed for a reward, and
 * then pulls back. Start caches the tween and attaches a particle backdrop, then calls Init, which
 * hides everything and starts the timer. Update switches between a hidden wait of m_ShowTime and a
 * visible stay of m_DelayTime, and m_bIsHide records which phase the timer is timing. Apart from
 * Init, each method that hides the spider plays the tween in reverse, stops the backdrop and sets
 * m_bIsHide; they differ in what they do to the timer and which effect they spawn.
 * TweenEndCallback uses up the auto-kill count and calls CreateTresure to grant a random reward.
 */
using UnityEngine;

public class CSpider : MonoBehaviour
{
    public GameObject m_Anchor;
    public GameObject m_SpiderObj;
    public GameObject From;
    public GameObject To;
    public GameObject m_SpiderBackObj;

    private ParticleSystem m_Back;
    private TweenTransform m_Tween;
    private CTimer m_Timer = new CTimer();
    /// <summary>
    /// Starts true, so the first timer expiry after Init shows the spider instead of resetting it.
    /// </summary>
    private bool m_bIsHide = true;
    /// <summary>
    /// Length of the hidden wait passed to m_Timer.Start; OnClicked and TweenEndCallback also pass
    /// it, or three times it, to SetSpeed.
    /// </summary>
    private readonly float m_ShowTime = 50.0f;
    /// <summary>
    /// Length of the visible stay before Update calls Reset.
    /// </summary>
    private readonly float m_DelayTime = 10.0f;

    // Use this for initialization
    void Start()
    {       
        CAniClipManager manager = m_SpiderObj.GetComponent<CAniClipManager>();
        
        manager.SetLayer(LayerMask.NameToLayer("UI"));
        m_Tween = m_SpiderObj.GetComponent<TweenTransform>();

        // The backdrop is created at runtime and parented under the tweened spider so it moves
        // with it, offset 24 up in local space.
        GameObject backObj = (GameObject)Instantiate(m_SpiderBackObj);
        backObj.transform.SetParent(m_SpiderObj.transform);
        backObj.transform.localPosition = new Vector3(0, 24);
        m_Back = backObj.GetComponent<ParticleSystem>();

        // Init must run after m_Tween is assigned, because it calls PlayReverse on it.
        Init();
    }

    public void Init()
    {
        // Both tween endpoints move to x -500 with their y kept, so the reverse play ends at that
        // x.
        From.transform.localPosition = new Vector3(-500, From.transform.localPosition.y);
        To.transform.localPosition = new Vector3(-500, To.transform.localPosition.y);
        m_Tween.PlayReverse();
        m_bIsHide = true;
        m_Timer.Start(m_ShowTime);
    }

    // Update is called once per frame
    void Update()
    {
        // While ghost mode is set the timer is never checked, so an expiry is not acted on until
        // the mode ends.
        if (CStaticValues.m_MapManager.bIsGhostMode)
        {
            return;
        }

        if (m_Timer.checkTimer())
        {
            // If the hidden wait has ended, the spider is shown and the shorter visible stay
            // starts; otherwise the stay has ended and Reset pulls the spider back and restarts
            // the hidden wait.
            if (m_bIsHide)
            {
                m_Tween.PlayForward();
                // Both endpoints get the same x so the spider moves only vertically; x is drawn
                // between 200 and CamWidth - 100.
                float posx = Random.Range(200f, CConstValues.CamWidth - 100f);
                From.transform.localPosition = new Vector3(posx, From.transform.localPosition.y);
                To.transform.localPosition = new Vector3(posx, GetToPosy());
                m_Timer.Start(m_DelayTime);
                // Low mode skips only the particle play; the spider still appears.
                if (!CGameData.Instance.m_bIsLowMode)
                {
                    m_Back.Play();
                }                
                m_bIsHide = false;
            }
            else
            {
                Reset();
            }
        }
    }

    /// <summary>
    /// Fixed y of the To endpoint, shared by Update and both Hide* methods.
    /// </summary>
    private float GetToPosy()
    {
        return -264;
    }

    public void HideAtBossCombat()
    {
        // Does nothing unless the timer is running.
        if (!m_Timer.bIsPlaying)
        {
            return;
        }

        // The effect goes at the spider's local position with the anchor's local y added, the same
        // offset used by HideInInGame, OnClicked and TweenEndCallback.
        Vector3 pos1 = m_Anchor.transform.localPosition;
        Vector3 pos2 = m_SpiderObj.transform.localPosition;
        pos2.y += pos1.y;        

        CStaticValues.m_CoinManager.CreateDieEffect(pos2);

        From.transform.localPosition = new Vector3(-500, From.transform.localPosition.y);
        To.transform.localPosition = new Vector3(-500, GetToPosy());
        m_Back.Stop();
        m_Tween.PlayReverse();
        m_bIsHide = true;
        // Paused rather than stopped; HideInInGame resumes it.
        m_Timer.Pause();
    }

    public void HideInInGame()
    {
        Vector3 pos1 = m_Anchor.transform.localPosition;
        Vector3 pos2 = m_SpiderObj.transform.localPosition;
        pos2.y += pos1.y;
        CStaticValues.m_CoinManager.CreateDieEffect(pos2);
        From.transform.localPosition = new Vector3(-500, From.transform.localPosition.y);
        To.transform.localPosition = new Vector3(-500, GetToPosy());
        m_Back.Stop();
        m_Tween.PlayReverse();
        m_bIsHide = true;
        // Resumes the timer that HideAtBossCombat paused, and m_bIsHide is true, so the next
        // expiry shows the spider again.
        m_Timer.Resume();
    }

    public void Hide()
    {
        m_Tween.PlayReverse();
        // Stopping the timer keeps the spider hidden until Init or Reset starts it again; this
        // method also calls HideAll on the popup manager.
        m_Timer.Stop();
        m_bIsHide = true;
        CStaticValues.m_PopManager.HideAll();
        m_Back.Stop();
    }

    public void Reset()
    {
        m_Tween.PlayReverse();
        // Restarts the full hidden wait, so Reset can be called in any phase.
        m_Timer.Start(m_ShowTime);
        m_bIsHide = true;
        m_Back.Stop();
    }

    public void OnClicked()
    {
        Vector3 pos1 = m_Anchor.transform.localPosition;
        Vector3 pos2 = m_SpiderObj.transform.localPosition;
        pos2.y += pos1.y;
        CStaticValues.m_EffectManager.CreateSpiderDie(pos2);
        From.transform.localPosition = new Vector3(-500, From.transform.localPosition.y);
        To.transform.localPosition = new Vector3(-500, To.transform.localPosition.y);
        m_Back.Stop();
        m_Tween.PlayReverse();
        m_bIsHide = true;
        // When CCommercialManager reports ready, the treasure popup opens and m_ShowTime goes to
        // SetSpeed; otherwise three times m_ShowTime (150) is passed.
        if (CCommercialManager.Instance.bIsReady())
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.KINGSTRESURE].Show();
            m_Timer.SetSpeed(m_ShowTime);
        }
        else
        {
            m_Timer.SetSpeed(m_ShowTime * 3.0f);
        }
    }

    public void TweenEndCallback()
    {
        // Acts only when the tweened object's y ended within 10 units of the tween's To y and the
        // auto-kill count is non-zero; a negative count passes this test every time and is never
        // decremented.
        if (Mathf.Abs(m_Tween.gameObject.transform.localPosition.y - m_Tween.to.transform.localPosition.y) < 10 && CGameData.Instance.m_AutoSpiderKillCnt != 0)
        {
            Vector3 pos1 = m_Anchor.transform.localPosition;
            Vector3 pos2 = m_SpiderObj.transform.localPosition;
            pos2.y += pos1.y;
            CStaticValues.m_EffectManager.CreateSpiderDie(pos2);
            From.transform.localPosition = new Vector3(-500, From.transform.localPosition.y);
            To.transform.localPosition = new Vector3(-500, To.transform.localPosition.y);
            m_Back.Stop();
            m_Tween.PlayReverse();
            m_bIsHide = true;
            m_Timer.SetSpeed(m_ShowTime);
            // The reward is added to CGameData before the count is decremented and Save runs, so
            // the saved state includes it.
            CreateTresure();
            if (CGameData.Instance.m_AutoSpiderKillCnt > 0)
            {
                CGameData.Instance.m_AutoSpiderKillCnt--;
            }
            CAutoSpiderManager.Instance.Invalidate();
            CGameData.Instance.Save();
        }
    }

    void CreateTresure()
    {
        // 0 = coin, 1 = cash, 2 = rune, 3 = item
        int idx = Random.Range(0, 4);
        // For idx 3 (ITEM), amount stays 0; the item branch below makes its own roll.
        CkingsTreasurePopup.eTreasure type = (CkingsTreasurePopup.eTreasure)idx;
        int amount = 0;
        if (idx == 0)
        {
            // Gold grows with opened themes and gold efficiency: 2 opened themes, a roll of 80
            // (range 50 to 99) and efficiency 150 give 3 * 80 * 150 / 100 = 360, truncated to int.
            amount = (int)((CGameData.Instance.m_OpendThemeCnt + 1) * Random.Range(50, 100) * CHeroInfo.Instance.m_GoldEfficiency / 100.0f);
        }
        else if (idx == 1)
        {
            // Gems range from 1 to 3, because the int upper bound is exclusive.
            amount = Random.Range(1, 4);
        }
        else if (idx == 2)
        {
            amount = 1;
        }
        
        string msg = string.Empty;
        if (type == CkingsTreasurePopup.eTreasure.GOLD)
        {
            msg = amount.ToString() + "골드를 획득 하였습니다";
            if (!CGameData.Instance.m_bIsKorean)
            {
                msg = "Gold has acquired " + amount;
            }
            CGameData.Instance.PlusMoney = amount;
        }
        else if (type == CkingsTreasurePopup.eTreasure.CASH)
        {
            msg = "보석 " + amount.ToString() + "개를 획득 하였습니다";
            if (!CGameData.Instance.m_bIsKorean)
            {
                msg = "Gem has acquired " + amount;
            }
            CGameData.Instance.PlusCash = amount;
        }
        else if (type == CkingsTreasurePopup.eTreasure.RUNE)
        {
            msg = "룬스톤 " + amount.ToString() + "개를 획득 하였습니다";
            if (!CGameData.Instance.m_bIsKorean)
            {
                msg = "RuneStone has acquired " + amount;
            }
            CGameData.Instance.PlusArtiGem = amount;
        }
        else if (type == CkingsTreasurePopup.eTreasure.ITEM)
        {
            // The unique threshold starts at 1 and grows by m_Lucky percent, capped at 20, while
            // rand runs from 0 to 100. With m_Lucky 300, per is 4: rand 0-3 gives a unique item,
            // 4-7 a rare one, and the rest fall through.
            float per = 1.0f;
            per += (per * CHeroInfo.Instance.m_Lucky) / 100.0f;
            if (per > 20.0f)
            {
                per = 20.0f;
            }
            int rand = Random.Range(0, 101);
            if (rand < per)
            {
                CCSVDataLoader.ItemData data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)Random.Range(0, 4), CGameData.Instance.MobLevel);
                msg = "[35C4ff]" + data.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                if (!CGameData.Instance.m_bIsKorean)
                {
                    msg = "[35C4ff]" + data.name + "\n\r[ffffff]Acquired the item";
                }
            }
            else if (rand < per * 2)
            {
                CCSVDataLoader.ItemData data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)Random.Range(0, 4), CGameData.Instance.MobLevel);
                msg = "[90ff00]" + data.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                if (!CGameData.Instance.m_bIsKorean)
                {
                    msg = "[90ff00]" + data.name + "\n\r[ffffff]Acquired the item";
                }
            }
            else
            {
                CCSVDataLoader.ItemData data;
                // Above mob level 60 a second threshold, 10 + m_Lucky / 10 capped at 30, is
                // checked against the same rand. With m_Lucky 300 it is 40, capped to 30, so rand
                // 8-29 gives a rare item 60 levels lower and 30-100 a normal one.
                if (CGameData.Instance.MobLevel > 60)
                {
                    per = 10.0f + (10.0f * CHeroInfo.Instance.m_Lucky) / 100.0f;
                    if (per > 30.0f)
                    {
                        per = 30.0f;
                    }

                    if (rand < per)
                    {
                        data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)Random.Range(0, 4), CGameData.Instance.MobLevel - 60);
                    }
                    else
                    {
                        data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)Random.Range(0, 4), CGameData.Instance.MobLevel);
                    }
                }
                else
                {
                    data = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)Random.Range(0, 4), CGameData.Instance.MobLevel);
                }
                msg = "[ffffff]" + data.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                if (!CGameData.Instance.m_bIsKorean)
                {
                    msg = "[ffffff]" + data.name + "\n\r[ffffff]Acquired the item";
                }
            }
        }

        // Every reward type ends in one OK popup that shows the localized message.
        CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, msg, null, 5);        
    }
}
