/*
 * Runs the title map screen: while idle, Update scrolls the ground tiles and three background
 * layers left under a walking hero, and buttons choose where to go next. Choosing a mode (camp,
 * main game, ghost, raid, boss or run), once past any explanation panel, saves data, speeds up the
 * hero animation, stores the target in m_Type and sets the m_bIsToEnd latch. From then on Update
 * stops scrolling, walks the hero off the right edge and loads the matching scene. Mode cooldowns,
 * skill timers and the gift timer live in CGameData; Start binds them to this screen's labels and
 * buttons, and CalTimers ticks them every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class CTitleMapManager : MonoBehaviour
{
	public GameObject m_RunExplainSprObj;
	public GameObject m_RunExplainCancelObj;
	public GameObject m_RunExplainStartObj;
	public GameObject m_RunExplainDontSeeAgainObj;
	public GameObject m_GhostExplainSprObj;
	public GameObject m_GhostExplainCancelObj;
	public GameObject m_GhostExplainStartObj;
	public GameObject m_GhostExplainDontSeeAgainObj;
	public GameObject[] m_RadioButtons;
	public GameObject[] m_ChapterIcons;
	public UIToggle[] m_RRuttons;
	public GameObject m_HeroObj;
	public GameObject m_WorldSelectObj;
	public GameObject m_GameLogObj;
	public GameObject m_ChapterNameObj;
	public GameObject m_MapFactoryObj;
	public GameObject m_GhostModeRemainTime;
	public GameObject m_GhostBtn;

	/// <summary>
	/// Cooldown lengths passed both to each timer's Init in Start and to its Start call and
	/// scheduled notification when the mode is entered, so one value drives the timer and the
	/// notification delay.
	/// </summary>
	int m_RaidCoolTime = 2;
	int m_BossCoolTime = 2;
	int m_RunCoolTime = 2;
	int m_GiftCoolTime = 12;

	public GameObject m_GhostModeToggleObj;
	public GameObject m_GhostModeExplainObj;
	public GameObject m_RunModeToggleObj;
	public GameObject m_RunModeExplainObj;
	public GameObject m_FadeoutManagerObj;

	public GameObject m_GiftRemainTime;
	public GameObject m_GiftBtn;

	public GameObject m_RunModeRemainTime;
	public GameObject m_RunBtn;

	public GameObject m_RaidModeRemainTime;
	public GameObject m_RaidBtn;

	public GameObject m_BossModeRemainTime;
	public GameObject m_BossBtn;

	public GameObject[] m_SkillRemainTime;
	public GameObject[] m_SkillBtn;

	UILabel m_ChapterName;
	/// <summary>
	/// One-way latch: once any mode choice sets it, most handlers return early and Update switches
	/// from scrolling to walking the hero out; nothing in this class clears it, so it lasts until
	/// the next scene loads.
	/// </summary>
	bool m_bIsToEnd = false;

	enum eMode
	{
		CAMP,
		INGAME,
		GHOST,
		RAID,
		BOSS,
		RUN,
		MAX
	}
	/// <summary>
	/// Chooses which scene Update loads once the hero leaves the screen; CAMP is the default if
	/// nothing else set it.
	/// </summary>
	eMode m_Type = eMode.CAMP;

	/// <summary>
	/// Static, so they are shared by every instance and outlive this component; Update treats index
	/// 0 of each as the leftmost piece and recycles it to the end.
	/// </summary>
	public static List<GameObject> m_TileList = new List<GameObject>();
	public static List<GameObject> m_BGBList = new List<GameObject>();
	public static List<GameObject> m_BGList = new List<GameObject>();
	public static List<GameObject> m_BFList = new List<GameObject>();

	public void OnSkill1Click()
	{
		CGoogleAnalyticsManager.Instance.SendEvent("스킬받기_흡혈", System.DateTime.Now.ToString());	
        if (CGameData.Instance.m_bIsKorean)
        {
            CTitlePopup.Instance.Show("흡혈 2%스킬 20분 획득\n\r 스킬은 캠프의 스페셜메뉴에서 광고로 구입가능합니다.");
            CNotiManager.AddNoti(100, "진격의용사", "스킬 충전이 가능합니다.", "용사님!!", 1, 0, 0);
        }
        else
        {
            CTitlePopup.Instance.Show("BloodSucking Skills acquired 20 minutes 2%\n\r The skill is available as an ad in the special menu of the camp.");
            CNotiManager.AddNoti(100, "The Lancer Attack", "Skills can be charged . ", "Hurry!!", 1, 0, 0);
        }
		// Adds 60*20 = 1200 to this skill's stored time, the amount the popup presents as 20
		// minutes; repeated clicks keep adding, so two clicks give 2400.
		CGameData.Instance.m_SkillTime[0].Time += 60*20;
		CGameData.Instance.m_SkillTimer[0].Start(1, 0, 0);
	}
	public void OnSkill2Click()
	{
		CGoogleAnalyticsManager.Instance.SendEvent("스킬받기_공격력", System.DateTime.Now.ToString());
        if (CGameData.Instance.m_bIsKorean)
        {
            CTitlePopup.Instance.Show("공격력 25%스킬 20분 획득\n\r 스킬은 캠프의 스페셜메뉴에서 광고로 구입가능합니다.");
            CNotiManager.AddNoti(100, "진격의용사", "스킬 충전이 가능합니다.", "용사님!!", 1, 0, 0);
        }
        else
        {
            CTitlePopup.Instance.Show("attack Skills acquired 20 minutes 25%\n\r The skill is available as an ad in the special menu of the camp.");
            CNotiManager.AddNoti(100, "The Lancer Attack", "Skills can be charged . ", "Hurry!!", 1, 0, 0);
        }
        CGameData.Instance.m_SkillTime[1].Time += 60*20; 
		CGameData.Instance.m_SkillTimer[1].Start(1, 0, 0);
	}
	public void OnSkill3Click()
	{
		CGoogleAnalyticsManager.Instance.SendEvent("스킬받기_방어력", System.DateTime.Now.ToString());
        if (CGameData.Instance.m_bIsKorean)
        {
            CTitlePopup.Instance.Show("방어력 20%스킬 20분 획득\n\r 스킬은 캠프의 스페셜메뉴에서 광고로 구입가능합니다.");
            CNotiManager.AddNoti(100, "진격의용사", "스킬 충전이 가능합니다.", "용사님!!", 1, 0, 0);
        }
        else
        {
            CTitlePopup.Instance.Show("defence Skills acquired 20 minutes 20%\n\r The skill is available as an ad in the special menu of the camp.");
            CNotiManager.AddNoti(100, "The Lancer Attack", "Skills can be charged . ", "Hurry!!", 1, 0, 0);
        }
        CGameData.Instance.m_SkillTime[2].Time += 60*20; 
		CGameData.Instance.m_SkillTimer[2].Start(1, 0, 0);
	}
	public void OnSkill4Click()
	{
		CGoogleAnalyticsManager.Instance.SendEvent("스킬받기_크리", System.DateTime.Now.ToString());
        if (CGameData.Instance.m_bIsKorean)
        {
            CTitlePopup.Instance.Show("크리티컬 과 맥스크리 20%스킬 20분 획득. 스킬은 캠프의 스페셜메뉴에서 광고로 구입가능합니다.");
            CNotiManager.AddNoti(100, "진격의용사", "스킬 충전이 가능합니다.", "용사님!!", 1, 0, 0);
        }
        else
        {
            CTitlePopup.Instance.Show("critical and cirmax Skills acquired 20 minutes 20%. The skill is available as an ad in the special menu of the camp.");
            CNotiManager.AddNoti(100, "The Lancer Attack", "Skills can be charged . ", "Hurry!!", 1, 0, 0);
        }
        CGameData.Instance.m_SkillTime[3].Time += 60*20; 
		CGameData.Instance.m_SkillTimer[3].Start(1, 0, 0);
	}
	public void OnSkill5Click()
	{
		CGoogleAnalyticsManager.Instance.SendEvent("스킬받기_골드", System.DateTime.Now.ToString());
        if (CGameData.Instance.m_bIsKorean)
        {
            CTitlePopup.Instance.Show("골드획득 100%스킬 20분 획득\n\r 스킬은 캠프의 스페셜메뉴에서 광고로 구입가능합니다.");
            CNotiManager.AddNoti(100, "진격의용사", "스킬 충전이 가능합니다.", "용사님!!", 1, 0, 0);
        }
        else
        {
            CTitlePopup.Instance.Show("gold Skills acquired 20 minutes 100%. The skill is available as an ad in the special menu of the camp.");
            CNotiManager.AddNoti(100, "The Lancer Attack", "Skills can be charged . ", "Hurry!!", 1, 0, 0);
        }
        CGameData.Instance.m_SkillTime[4].Time += 60*20; 
		CGameData.Instance.m_SkillTimer[4].Start(1, 0, 0);
	}
    public GameObject m_PerRareObj;
    public GameObject m_PerEpicObj;
    /// <summary>
    /// Spawns the equipped pet beside the hero, or does nothing when no pet is equipped.
    /// </summary>
    public void MakePet()
    {
        CPetInfo info = CHeroInfo.Instance.GetEquipedPet();
        if (info == null)
        {
            return;
        }
        GameObject petObj = new GameObject();
        petObj.name = "pet";
        string name = CPetDataManager.Instance[info.m_Idx].ImgName;
        CAniClipManager petAniMgr = petObj.AddComponent<CAniClipManager>();
        petAniMgr.PreInstallEX("Pets/" + name + "/" + name, "Pets/" + name, LayerMask.NameToLayer("heros"), "heros", 0);
        petAniMgr.Play(1, CAniClipManager.RepeatType.REPEAT_FOREAVER);
        // Parented to the hero's parent, not the hero, and placed at x = -100 in that space, so it
        // walks 100 units behind the hero and moves with it when Update slides the parent right.
        petObj.transform.SetParent(m_HeroObj.transform.parent);
        petObj.transform.localPosition = new Vector3(-100, 0);
        // Only RARE and UNIQUE grades get an aura effect; any other grade shows the pet alone.
        if (info.m_Grade == CCSVDataLoader.eItemGrade.RARE)
        {
            GameObject effectObj = Instantiate(m_PerRareObj);
            effectObj.transform.SetParent(petObj.transform);
            effectObj.name = "rereEffect";
            CHeroParticle effect = effectObj.AddComponent<CHeroParticle>();
            effect.Init();
            effect.PlayAtZero();
        }
        else if (info.m_Grade == CCSVDataLoader.eItemGrade.UNIQUE)
        {
            GameObject effectObj = Instantiate(m_PerEpicObj);
            effectObj.transform.SetParent(petObj.transform);
            effectObj.name = "epicEffect";
            CHeroParticle effect = effectObj.AddComponent<CHeroParticle>();
            effect.Init();
            effect.PlayAtZero();
        }
    }
    /// <summary>
    /// Resets the shared scroll lists and localizes the two explanation panels; it must run before
    /// pieces are added to the lists, since any objects registered earlier are dropped here.
    /// </summary>
    public void Init()
    {
        m_TileList = new List<GameObject>();
        m_BGBList = new List<GameObject>();
        m_BGList = new List<GameObject>();
        m_BFList = new List<GameObject>();

        // Places the hero's parent at 30% of the camera width; Update measures the exit point from
        // this same parent.
        m_HeroObj.transform.parent.localPosition = new Vector3(CConstValues.CamWidth * 0.3f, 0);
        m_HeroObj.GetComponent<CAniClipManager>().Play("move", CAniClipManager.RepeatType.REPEAT_FOREAVER);
        if (CGameData.Instance.m_bIsKorean)
        {
            m_GhostExplainCancelObj.GetComponent<UILabel>().text = "취소";
            m_GhostExplainStartObj.GetComponent<UILabel>().text = "시작하기";
            m_GhostExplainDontSeeAgainObj.GetComponent<UILabel>().text = "다시안보기";
            m_GhostExplainSprObj.GetComponent<UISprite>().spriteName = "GhostModeExplain";

            m_RunExplainCancelObj.GetComponent<UILabel>().text = "취소";
            m_RunExplainStartObj.GetComponent<UILabel>().text = "시작하기";
            m_RunExplainDontSeeAgainObj.GetComponent<UILabel>().text = "다시안보기";
            m_RunExplainSprObj.GetComponent<UISprite>().spriteName = "runkor";
        }
        else
        {
            m_GhostExplainCancelObj.GetComponent<UILabel>().text = "Cancel";
            m_GhostExplainStartObj.GetComponent<UILabel>().text = "Start";
            m_GhostExplainDontSeeAgainObj.GetComponent<UILabel>().text = "Do not show again";
            m_GhostExplainSprObj.GetComponent<UISprite>().spriteName = "GhostModeExplain_eng";

            m_RunExplainCancelObj.GetComponent<UILabel>().text = "Cancel";
            m_RunExplainStartObj.GetComponent<UILabel>().text = "Start";
            m_RunExplainDontSeeAgainObj.GetComponent<UILabel>().text = "Do not show again";
            m_RunExplainSprObj.GetComponent<UISprite>().spriteName = "runeng";
        }
    }
	/// <summary>
	/// Called by Unity before the first Update; builds the toggle cache, binds the timers and shows
	/// the current theme.
	/// </summary>
	void Start ()
	{
		m_ChapterName = m_ChapterNameObj.GetComponent<UILabel>();
		// Replaces whatever was assigned to m_RRuttons with the UIToggle of each m_RadioButtons
		// entry, in the same order, so index i of both arrays is the same button.
		m_RRuttons = new UIToggle[m_RadioButtons.Length];
		for(int i = 0; i < m_RRuttons.Length; i++)
		{
			m_RRuttons[i] = m_RadioButtons[i].GetComponent<UIToggle>();
		}
		CGameData.Instance.m_GhostModeTimer.Init(m_GhostModeRemainTime, m_GhostBtn, 2);
		CGameData.Instance.m_RaidModeTimer.Init(m_RaidModeRemainTime, m_RaidBtn, m_RaidCoolTime);
		CGameData.Instance.m_BossModeTimer.Init(m_BossModeRemainTime, m_BossBtn, m_BossCoolTime);
		CGameData.Instance.m_RunModeTimer.Init(m_RunModeRemainTime, m_RunBtn, m_RunCoolTime);
		CGameData.Instance.m_GiftTimer.Init(m_GiftRemainTime, m_GiftBtn, m_GiftCoolTime);
		// Fixed count of 5: m_SkillRemainTime, m_SkillBtn and CGameData's m_SkillTimer each need
		// at least 5 entries, matching the five OnSkillNClick handlers.
		for(int i = 0; i < 5; i++)
		{
			CGameData.Instance.m_SkillTimer[i].Init(m_SkillRemainTime[i], m_SkillBtn[i], 1);
		}
		SetRButtonAndIconVisible();

        MakePet();
	}
	/// <summary>
	/// Hides the panel by moving it to x = -10000 instead of deactivating it; Update's Escape
	/// handling relies on x being exactly 0 only while it is shown.
	/// </summary>
	public void OnRunCancelBtnClick()
	{
		m_RunModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
	}
	public void OnGhostCalcelBtnClick()
	{
		m_GhostModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
	}
	/// <summary>
	/// Hands out a reward that alternates between two currencies on each claim, then restarts the
	/// gift cooldown and saves.
	/// </summary>
	public void OnGiftBtnClick()
	{
		if(m_bIsToEnd)
			return;
		if(CTitlePopup.Instance == null)
			return;
		CGoogleAnalyticsManager.Instance.SendEvent("선물받기", System.DateTime.Now.ToString());	
		// Turn 0 adds to PlusArtiGem, any other turn adds to PlusCash.
		if(CGameData.Instance.m_GiftTurn == 0)
		{
            if (CGameData.Instance.m_bIsKorean)
            {
                CTitlePopup.Instance.Show("룬스톤 50개 획득");
            }
            else
            {
                CTitlePopup.Instance.Show("RuneStone acquired 50");
            }
            if (CGameData.Instance.m_bIsKorean)
            {
                CNotiManager.AddNoti(0, "진격의용사", "보석이 도착했습니다.", "용사님!!", m_GiftCoolTime, 0, 0);
            }
            else
            {
                CNotiManager.AddNoti(0, "The Lancer Attack", "This gem has arrived. ", "Hurry!!", m_GiftCoolTime, 0, 0);
            }
			CGameData.Instance.PlusArtiGem = 50;
		}
		else
		{
            if (CGameData.Instance.m_bIsKorean)
            {
                CTitlePopup.Instance.Show("보석 50개 획득");
            }
            else
            {
                CTitlePopup.Instance.Show("Gem acquired 50");
            }
            if (CGameData.Instance.m_bIsKorean)
            {
                CNotiManager.AddNoti(0, "진격의용사", "룬스톤이 도착했습니다.", "용사님!!", m_GiftCoolTime, 0, 0);
            }
            else
            {
                CNotiManager.AddNoti(0, "The Lancer Attack", "This Runestone has arrived. ", "Hurry!!", m_GiftCoolTime, 0, 0);
            }
			CGameData.Instance.PlusCash = 50;
		}
		// Flips the turn: 0 becomes 1 and 1 becomes 0, so claims alternate; this holds only while
		// the stored turn stays 0 or 1.
		CGameData.Instance.m_GiftTurn = 1-CGameData.Instance.m_GiftTurn;
		CGameData.Instance.m_GiftTimer.Start(m_GiftCoolTime);
		CGameData.Instance.Save();
	}
	/// <summary>
	/// Goes straight to run mode when its explanation is turned off, otherwise opens the
	/// explanation panel and leaves the choice to OnRunStartBtnClick or OnRunCancelBtnClick.
	/// </summary>
	public void OnRunBtnClick()
	{
		if(m_bIsToEnd)
			return;
		// Both branches stop here when the latch is set, so a second tap during the walk-out
		// changes nothing.
		if(!CGameData.Instance.m_bIsShowRunModeExplain)
		{
			m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
			CGameData.Instance.Save();
			m_Type = eMode.RUN;
			m_bIsToEnd = true;
			CGameData.Instance.m_RunModeTimer.Start(m_RunCoolTime);
            if (CGameData.Instance.m_bIsKorean)
            {
                CNotiManager.AddNoti(1, "진격의용사", "런게임오픈!!", "용사님!!", m_RunCoolTime, 0, 0);
            }
            else
            {
                CNotiManager.AddNoti(1, "The Lancer Attack", "RunGame Open!! ", "Hurry!!", m_RunCoolTime, 0, 0);
            }
			
			CGameData.Instance.Save();
		}
		else
		{
			m_RunModeExplainObj.transform.localPosition = new Vector3(0, 75);
			m_FadeoutManagerObj.GetComponent<CFadeOutManager>().Play(CFadeOutManager.eType.NONE);
		}
	}
	public void OnRunStartBtnClick()
	{
		// A checked toggle means the panel should not appear again, hence the negation; the choice
		// reaches disk through the Save call further down.
		CGameData.Instance.m_bIsShowRunModeExplain = !m_RunModeToggleObj.GetComponent<UIToggle>().value;
		m_RunModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
		CGameData.Instance.m_RunModeTimer.Start(m_RunCoolTime);
        if (CGameData.Instance.m_bIsKorean)
        {
            CNotiManager.AddNoti(1, "진격의용사", "런게임오픈!!", "용사님!!", m_RunCoolTime, 0, 0);
        }
        else
        {
            CNotiManager.AddNoti(1, "The Lancer Attack", "RunGame Open!! ", "Hurry!!", m_RunCoolTime, 0, 0);
        }
		CGameData.Instance.Save();
		m_Type = eMode.RUN;
		m_bIsToEnd = true;
	}
	/// <summary>
	/// Ghost counterpart of OnRunStartBtnClick, entered from the panel that OnGoToGhostBtn opens;
	/// this path starts no ghost cooldown timer and schedules no notification.
	/// </summary>
	public void OnGhostStartBtnClick()
	{
		CGameData.Instance.m_bIsShowGhostModeExplain = !m_GhostModeToggleObj.GetComponent<UIToggle>().value;
		m_GhostModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
		CGameData.Instance.Save();
		m_Type = eMode.GHOST;
		m_bIsToEnd = true;
	}
	/// <summary>
	/// Boss and raid skip any explanation panel: each starts its own cooldown and schedules a
	/// notification delayed by that cooldown.
	/// </summary>
	public void OnBossBtnClick()
	{
		if(m_bIsToEnd)
			return;
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
		CGameData.Instance.Save();
		m_Type = eMode.BOSS;
		m_bIsToEnd = true;
		CGameData.Instance.m_BossModeTimer.Start(m_BossCoolTime);
        if (CGameData.Instance.m_bIsKorean)
        {
            CNotiManager.AddNoti(1, "진격의용사", "보스모드오픈!!", "용사님!!", m_BossCoolTime, 0, 0);
        }
        else
        {
            CNotiManager.AddNoti(1, "The Lancer Attack", "BossMode Open!! ", "Hurry!!", m_BossCoolTime, 0, 0);
        }
	}
	public void OnRaidBtnClick()
	{
		if(m_bIsToEnd)
			return;
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
		CGameData.Instance.Save();
		m_Type = eMode.RAID;
		m_bIsToEnd = true;
		CGameData.Instance.m_RaidModeTimer.Start(m_RaidCoolTime);
        if (CGameData.Instance.m_bIsKorean)
        {
            CNotiManager.AddNoti(1, "진격의용사", "레이드모드오픈!!", "용사님!!", m_RaidCoolTime, 0, 0);
        }
        else
        {
            CNotiManager.AddNoti(1, "The Lancer Attack", "RaidMode Open!! ", "Hurry!!", m_RaidCoolTime, 0, 0);
        }
	}
	/// <summary>
	/// Same flow as OnRunBtnClick but for ghost mode, gated by m_bIsShowGhostModeExplain.
	/// </summary>
	public void OnGoToGhostBtn()
	{
		if(m_bIsToEnd)
			return;
		if(!CGameData.Instance.m_bIsShowGhostModeExplain)
		{
			m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
			CGameData.Instance.Save();
			m_Type = eMode.GHOST;
			m_bIsToEnd = true;
		}
		else
		{
			m_GhostModeExplainObj.transform.localPosition = new Vector3(0, 75);
			m_FadeoutManagerObj.GetComponent<CFadeOutManager>().Play(CFadeOutManager.eType.NONE);
		}
	}
	/// <summary>
	/// Advances every CGameData timer once per frame; the skill loop follows m_SkillTimer.Length,
	/// not the fixed 5 used in Start.
	/// </summary>
	public void CalTimers()
	{
		CGameData.Instance.m_GhostModeTimer.Tick();
		CGameData.Instance.m_BossModeTimer.Tick();
		CGameData.Instance.m_RaidModeTimer.Tick();
		CGameData.Instance.m_RunModeTimer.Tick();
		CGameData.Instance.m_GiftTimer.Tick();
		for(int i = 0; i < CGameData.Instance.m_SkillTimer.Length; i++)
		{
			CGameData.Instance.m_SkillTimer[i].Tick();
		}
	}
	/// <summary>
	/// Syncs the theme toggles, chapter icons and chapter label with CGameData after any theme
	/// change.
	/// </summary>
	void SetRButtonAndIconVisible()
	{
		// Clamps the highlighted toggle index to 3, so every theme from 3 upward highlights the
		// fourth toggle; for example theme 7 gives index 3.
		int selectedTheme = CGameData.Instance.m_CurPlayTheme > 3 ? 3 : CGameData.Instance.m_CurPlayTheme;
		for(int i = 0; i < m_RRuttons.Length; i++)
		{
			m_RRuttons[i].value = selectedTheme == i;
		}
		for(int i = 0; i < m_ChapterIcons.Length; i++)
		{
			// Icons follow CGameData.Theme, not m_CurPlayTheme; exactly the icon whose index
			// equals Theme is shown.
			m_ChapterIcons[i].SetActive(i == CGameData.Instance.Theme);
		}
		m_ChapterName.text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme);
	}
	/// <summary>
	/// Steps back ten themes, clamped at 0; for example theme 7 becomes -3 and then 0. At theme 0
	/// it returns without reloading the map.
	/// </summary>
	public void OnLeft10BtnClick()
	{
		if(m_bIsToEnd)
			return;
		if(CGameData.Instance.m_CurPlayTheme == 0)
			return;
		CGameData.Instance.m_CurPlayTheme -= 10;
		if(CGameData.Instance.m_CurPlayTheme <= 0)
		{
			CGameData.Instance.m_CurPlayTheme = 0;
		}
		m_MapFactoryObj.GetComponent<CMapFactory>().ChangeMapBySelectMap(CGameData.Instance.Theme);
		SetRButtonAndIconVisible();
	}
	public void OnLeftBtnClick()
	{
		if(m_bIsToEnd)
			return;
		if(CGameData.Instance.m_CurPlayTheme == 0)
			return;
		CGameData.Instance.m_CurPlayTheme -= 1;
		m_MapFactoryObj.GetComponent<CMapFactory>().ChangeMapBySelectMap(CGameData.Instance.Theme);
		SetRButtonAndIconVisible();
	}
	/// <summary>
	/// Steps forward ten themes, clamped at m_OpendThemeCnt, which is itself a selectable value;
	/// for example 25 with 30 opened becomes 35 and then 30.
	/// </summary>
	public void OnRight10BtnClick()
	{
		if(m_bIsToEnd)
			return;
		if(CGameData.Instance.m_CurPlayTheme >= CGameData.Instance.m_OpendThemeCnt)
			return;
		CGameData.Instance.m_CurPlayTheme += 10;
		if(CGameData.Instance.m_CurPlayTheme >= CGameData.Instance.m_OpendThemeCnt)
		{
			CGameData.Instance.m_CurPlayTheme = CGameData.Instance.m_OpendThemeCnt;
		}
		m_MapFactoryObj.GetComponent<CMapFactory>().ChangeMapBySelectMap(CGameData.Instance.Theme);
		SetRButtonAndIconVisible();
	}
	public void OnRightBtnClick()
	{
		if(m_bIsToEnd)
			return;
		if(CGameData.Instance.m_CurPlayTheme >= CGameData.Instance.m_OpendThemeCnt)
			return;
		CGameData.Instance.m_CurPlayTheme += 1;
		m_MapFactoryObj.GetComponent<CMapFactory>().ChangeMapBySelectMap(CGameData.Instance.Theme);
		SetRButtonAndIconVisible();
	}
	public void OnPressTab()
	{
		m_GameLogObj.SetActive(false);
		m_WorldSelectObj.SetActive(true);
	}
	/// <summary>
	/// Sends the hero into the main game scene through the same walk-out path as the mode buttons.
	/// </summary>
	public void OnStartMoveToEnd()
	{
		if(m_bIsToEnd)
			return;
		m_bIsToEnd = true;
		m_Type = eMode.INGAME;
		CGameData.Instance.Save();
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
	}
	public void OnGoToCampBtn()
	{
		if(m_bIsToEnd)
			return;
		m_HeroObj.GetComponent<CAniClipManager>().SetSpeed(60);
		CGameData.Instance.Save();
		m_Type = eMode.CAMP;
		m_bIsToEnd = true;
	}
	/// <summary>
	/// Handles Escape and the timers, then either scrolls the scenery or walks the hero out,
	/// depending on the latch.
	/// </summary>
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape closes the first visible overlay in this order: run panel, ghost panel, title
			// popup, quit popup; if none is visible it opens the quit popup. Visibility is read as
			// local x exactly 0.
			if(m_RunModeExplainObj.transform.localPosition.x == 0)
			{
				m_RunModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
			}
			else if(m_GhostModeExplainObj.transform.localPosition.x == 0)
			{
				m_GhostModeExplainObj.transform.localPosition = new Vector3(-10000, 75);
			}
			else if(CTitlePopup.Instance.transform.localPosition.x == 0)
			{
				CTitlePopup.Instance.Hide();
			}
			else if(CQuitPopup.Instance.transform.localPosition.x == 0)
			{
				CQuitPopup.Instance.Hide();
			}
			else
			{
				CQuitPopup.Instance.Show(CQuitPopup.eType.END);
			}
		}
		CalTimers();

		// Ground speed is 300 units per second, independent of frame rate: at 60 fps deltaTime is
		// about 0.0167, giving about 5 units per frame.
		float moveVal = 300.0f*Time.deltaTime;
		Vector2 vec = new Vector2();
		if(!m_bIsToEnd)
		{
			for(int i = 0; i < m_TileList.Count; i++)
			{
				vec = m_TileList[i].transform.localPosition;
				vec.x -= moveVal;
				m_TileList[i].transform.localPosition = vec;
			}
			// Index 0 is read without a check, so each of the four lists must hold at least one
			// object. When the leftmost tile has moved a full TileWidth off screen, it is moved to
			// one TileWidth right of the last tile and appended, giving an endless strip.
			GameObject leftmost = m_TileList[0];
			if(leftmost.transform.localPosition.x <= -CConstValues.TileWidth)
			{
				m_TileList.Remove(leftmost);
				
				vec = m_TileList[m_TileList.Count-1].transform.localPosition;
				vec.x += CConstValues.TileWidth;
				leftmost.transform.localPosition = vec;
				m_TileList.Add(leftmost);
			}

			// Parallax: each background layer moves by the ground step times its own factor and
			// wraps at a fixed width of 720; a factor of 0.5 at 5 units per frame gives 2.5 units.
			float fin = (moveVal * CConstValues.BGBMovePer);
			for(int i = 0; i < m_BGBList.Count; i++)
			{
				vec = m_BGBList[i].transform.localPosition;
				vec.x -= fin;
				m_BGBList[i].transform.localPosition = vec;
			}
			leftmost = m_BGBList[0];
			if(leftmost.transform.localPosition.x <= -720)
			{
				m_BGBList.Remove(leftmost);
				
				vec = m_BGBList[m_BGBList.Count-1].transform.localPosition;
				vec.x += 720;
				leftmost.transform.localPosition = vec;
				m_BGBList.Add(leftmost);
			}

			fin = (moveVal * CConstValues.BGMovePer);
			for(int i = 0; i < m_BGList.Count; i++)
			{
				vec = m_BGList[i].transform.localPosition;
				vec.x -= fin;
				m_BGList[i].transform.localPosition = vec;
			}
			leftmost = m_BGList[0];
			if(leftmost.transform.localPosition.x <= -720)
			{
				m_BGList.Remove(leftmost);
				
				vec = m_BGList[m_BGList.Count-1].transform.localPosition;
				vec.x += 720;
				leftmost.transform.localPosition = vec;
				m_BGList.Add(leftmost);
			}

			fin = (moveVal * CConstValues.BFMovePer);
			for(int i = 0; i < m_BFList.Count; i++)
			{
				vec = m_BFList[i].transform.localPosition;
				vec.x -= fin;
				m_BFList[i].transform.localPosition = vec;
			}
			leftmost = m_BFList[0];
			if(leftmost.transform.localPosition.x <= -720)
			{
				m_BFList.Remove(leftmost);
				
				vec = m_BFList[m_BFList.Count-1].transform.localPosition;
				vec.x += 720;
				leftmost.transform.localPosition = vec;
				m_BFList.Add(leftmost);
			}
		}
		else
		{
			// Once the latch is set the scenery stops and the hero's parent walks right at 450
			// units per second.
			moveVal = 450.0f*Time.deltaTime;
			vec = m_HeroObj.transform.parent.localPosition;
			vec.x += moveVal;
			m_HeroObj.transform.parent.localPosition = vec;
			// The scene loads only after the hero is 200 units past the camera width, so it has
			// fully left the view.
			if(vec.x > CConstValues.CamWidth+200)
			{
				if(m_Type == eMode.CAMP)
				{
					Application.LoadLevel("MenuMode");
				}
				else if(m_Type == eMode.INGAME)
				{
					Application.LoadLevel("MainGame");
				}
				else if(m_Type == eMode.GHOST)
				{
					Application.LoadLevel("GhostMode");
				}
				else if(m_Type == eMode.RAID)
				{
					Application.LoadLevel("RaidMode");
				}
				else if(m_Type == eMode.BOSS)
				{
					Application.LoadLevel("BossMode");
				}
				else if(m_Type == eMode.RUN)
				{
					Application.LoadLevel("RunMode");
				}
			}
		}
	}
}
