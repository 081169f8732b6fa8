/*
 * Shows the end-of-stage summary: gold, gems, monsters killed or runes gained, localized labels
 * and chapter buttons. Its buttons also drive progression. In the main game with auto-next on,
 * Update counts down five seconds from Show, fills a progress bar, and then advances exactly as
 * the continue button does. Replay, continue, camp and the escape key share one rule: when the
 * played theme equals the opened count, the next theme is unlocked, achievements are recalculated,
 * a score is submitted and data is saved. Each exit path cancels the countdown by setting
 * m_AutoRegenTime to -1.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CClearPopup : CPopupBase
{	
	/*~ member veriables ~*/	
	public GameObject m_ScrollBarObj;
	public GameObject m_ScrollBarForeGroundObj;	
	public GameObject m_GainGoldObj;
	public GameObject m_GainGemObj;
	public GameObject m_KillMobObj;
	public GameObject m_MapNameObj;
	
	public GameObject m_ReplayObj;	
	public GameObject m_ShareObj;
	
	public GameObject m_RewardLabelObj;
	
	public GameObject m_NextChapterObj;
	
	public GameObject m_GoldObj;
	public GameObject m_GemObj;
	public GameObject m_MobObj;	
	public GameObject m_RewardObj;
	
	/// <summary>
	/// Length of the auto-advance countdown in seconds, and also the divisor for the bar fill.
	/// </summary>
	private readonly float AUTOREGAMETIME = 5.0f;
	/// <summary>
	/// Seconds left in the countdown. Any value at or below zero means no countdown is running, and
	/// -1 is the cancelled state.
	/// </summary>
	private float m_AutoRegenTime = -1.0f;
	
	/*~ functions ~*/
	//--------------------------------------------------------------
	private void Start()
	{
	}
	//--------------------------------------------------------------
	private void Update()
	{
		// The countdown only runs in main-game mode with auto-next enabled; in any other case the
		// value set by Show just sits unused.
		if(CMapManager.m_Type != CMapManager.eMode.MAINGAME) {return;}
		if(CGameData.Instance.m_bIsAutoNext == false) return;
		
		if( m_AutoRegenTime > 0 )
		{
			m_AutoRegenTime -= Time.deltaTime;
			
			// When the countdown crosses zero it is disabled first, so the advance below runs only
			// once.
			if( m_AutoRegenTime <= 0.0f )
			{
				m_AutoRegenTime = -1.0f;
				if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
				{
					CGameData.Instance.m_OpendThemeCnt ++;
					CGameData.Instance.m_CurPlayTheme ++;
					CGameData.Instance.CalAchievement();
					
					// A cloud auto-save also runs on each tenth opened theme, for example on
					// reaching 20.
					if(CGameData.Instance.m_OpendThemeCnt%10==0)
					{
						CGoogleManager.Instance.AutoSave();
					}
					// Once more than ten themes are opened, the auto-mode explanation flag is
					// cleared.
					if(CGameData.Instance.m_OpendThemeCnt>10)
					{
						CGameData.Instance.m_bIsShowAutoModeExplain = false;
					}
					CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
					CGameData.Instance.Save();
				}
				else
				{
					CGameData.Instance.m_CurPlayTheme ++;
				}
				CStaticValues.m_PopManager.HideAll();
				CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
			}	
			// The fill is the remaining time divided by five seconds, clamped at zero, so 2.5
			// seconds left gives 0.5.
			if(m_ScrollBarForeGroundObj != null)
			{
				float amount = m_AutoRegenTime;
				if( amount < 0.0f )
					amount = 0.0f;
				m_ScrollBarForeGroundObj.GetComponent<UISprite>().fillAmount = amount/AUTOREGAMETIME;
			}
		}
	}
	// on key event
	public override bool HideByEscKey() 	{ m_AutoRegenTime = -1.0f; OnCampBtnClick(); return true; }
	// popup show
	public override void Show(int gold, int gem, int killmobCnt )
	{
		// The countdown is restarted on every show; Update decides whether it is actually used.
		m_AutoRegenTime = AUTOREGAMETIME;
		
		if(CGameData.Instance.m_bIsAutoNext == false)
		{
			if(m_ScrollBarObj != null)
			{
				m_ScrollBarObj.SetActive(false);
			}
		}
		else
		{
			if(m_ScrollBarObj != null)
			{
				m_ScrollBarObj.SetActive(true);
			}
		}
		if(CGameData.Instance.m_bIsKorean)
		{
			m_GainGoldObj.GetComponent<UILabel>().text = "획득한 골드";
			m_GainGemObj.GetComponent<UILabel>().text = "획득한 보석";
			if(CMapManager.m_Type != CMapManager.eMode.RUNMODE)
			{
				m_KillMobObj.GetComponent<UILabel>().text = "처치한 몬스터";	
			}
			else
			{
				m_KillMobObj.GetComponent<UILabel>().text = "획득한 룬스톤";	
			}
			m_RewardLabelObj.GetComponent<UILabel>().text = "보상";				
			m_ReplayObj.GetComponent<UILabel>().text ="다시하기";	
			m_ShareObj.GetComponent<UILabel>().text = "공유하기";							
			// Raid, boss and run modes get a chapter-select caption instead of next chapter.
			if( CMapManager.m_Type == CMapManager.eMode.RAIDMODE || 							
				CMapManager.m_Type == CMapManager.eMode.BOSSMODE || 
				CMapManager.m_Type == CMapManager.eMode.RUNMODE)
				m_NextChapterObj.GetComponent<UILabel>().text = "챕터선택";	
			else
				m_NextChapterObj.GetComponent<UILabel>().text = "다음챕터";	
		}
		else
		{
			m_GainGoldObj.GetComponent<UILabel>().text = "Obtained Gold";
			m_GainGemObj.GetComponent<UILabel>().text = "Obtained Gem";
			if(CMapManager.m_Type != CMapManager.eMode.RUNMODE)
			{
				m_KillMobObj.GetComponent<UILabel>().text = "Kill Monsters";
			}
			else
			{
				m_KillMobObj.GetComponent<UILabel>().text = "Obtained Rune";
			}
			m_RewardLabelObj.GetComponent<UILabel>().text = "Reward";
			m_ReplayObj.GetComponent<UILabel>().text ="Replay";	
			m_ShareObj.GetComponent<UILabel>().text = "Share";							
			if( CMapManager.m_Type == CMapManager.eMode.RAIDMODE || 							
				CMapManager.m_Type == CMapManager.eMode.BOSSMODE ||
				CMapManager.m_Type == CMapManager.eMode.RUNMODE)
				m_NextChapterObj.GetComponent<UILabel>().text = "Chapter Select";	
			else
				m_NextChapterObj.GetComponent<UILabel>().text = "Next Chapter";	
		}		
		base.Show();
		transform.localPosition = new Vector2(0,transform.localPosition.y);
		m_MapNameObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme, false);
		m_GoldObj.GetComponent<UILabel>().text = gold.ToString();
		m_GemObj.GetComponent<UILabel>().text = gem.ToString();
		m_MobObj.GetComponent<UILabel>().text = killmobCnt.ToString();		
		// Outside the main game the reward object is hidden and Show stops here.
		if ( CMapManager.m_Type != CMapManager.eMode.MAINGAME )
		{
			m_RewardObj.SetActive(false);
			return;
		}
		
		m_RewardObj.SetActive(false);
		if( CMapManager.m_Type == CMapManager.eMode.RUNMODE )
		{	
			RunModeReward();
		}
	}
	private void RunModeReward()
	{		
		CBackgroundMain.m_bIsCallFromStart = false;
		Application.LoadLevel("title_1");		
		CGameData.Instance.Save();		
	}
	public void OnChapterSelectBtnClick()
	{
		// not using yet
	}
	public void OnReplayBtnClick()
	{		
		m_AutoRegenTime = -1.0f;		
		// Replay unlocks the next theme when needed but keeps the current theme, so the rebuilt
		// map is the one just played.
		if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{			
			CGameData.Instance.m_OpendThemeCnt ++;
			
			CGameData.Instance.CalAchievement();
			
			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
			}
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
	}
	public void OnCampBtnClick() // 캠프버튼 클릭
	{
		m_AutoRegenTime = -1;
		// Camp unlocks only in main-game mode, and then moves the current theme up to the new
		// opened count, so 5 of 5 becomes 6 of 6.
		if( CMapManager.m_Type == CMapManager.eMode.MAINGAME && CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{
			CGameData.Instance.m_OpendThemeCnt ++;
			
			CGameData.Instance.CalAchievement();
			
			if(CGameData.Instance.m_OpendThemeCnt%10==0)
			{
				CGoogleManager.Instance.AutoSave();
			}
			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
				
			}
			CGameData.Instance.m_CurPlayTheme = CGameData.Instance.m_OpendThemeCnt;
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}
		// A cloud auto-save runs on every camp exit, in addition to the one on multiples of ten.
		CGoogleManager.Instance.AutoSave();
		Application.LoadLevel("MenuMode");		
	}
	public void OnSelectChapterBtnClick()
	{
		m_AutoRegenTime = -1.0f;
		CBackgroundMain.m_bIsCallFromStart = false;
		CGoogleManager.Instance.AutoSave();
		Application.LoadLevel("title_1");		
	}
	public void OnContinueBtnClick()
	{
		m_AutoRegenTime = -1.0f;
		// Same progression as the countdown path in Update: unlock and advance at the frontier,
		// otherwise just move to the next theme.
		if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{
			CGameData.Instance.m_OpendThemeCnt ++;
			CGameData.Instance.m_CurPlayTheme ++;
			
			CGameData.Instance.CalAchievement();
			
			if(CGameData.Instance.m_OpendThemeCnt%10==0)
			{
				CGoogleManager.Instance.AutoSave();
			}
			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
			}
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}
		else
		{
			CGameData.Instance.m_CurPlayTheme ++;
		}
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
	}
	/// <summary>
	/// A failed login shows a message whose OK callback continues to the next theme through
	/// GetGemCallback; a successful login only shows a notice.
	/// </summary>
	public void FacebookLoginCallback(bool result)
	{
		if(!result)
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"로그인에 실패하였습니다.\n\r다음에 다시 시도 하세요", GetGemCallback);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"Fail loge in. try to again next time", GetGemCallback);
			}
		}
		else
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"데이터 송신중입니다");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"The communication of data");
			}
		}	
	}
	public void OnShareBtnClick()
	{
	}
	/// <summary>
	/// Ignores the dialog result and always continues to the next theme.
	/// </summary>
	public void GetGemCallback(bool result)
	{
		OnContinueBtnClick();
	}
	public void ShareEndCallback(bool result)
	{
		// Hides this popup before reporting the share result.
		Hide();
		if(result)
		{
			int cnt = 2;
			
			string title = "룬스톤 "+cnt+"개를 획득하였습니다";
			if(!CGameData.Instance.m_bIsKorean)
			{
				title = "RuneStone has acquired"+cnt;
			}			
			
			// Two rune stones are credited and saved only while the reward object is active.
			// Otherwise the title is replaced with a share-complete message.
			if(m_RewardObj.activeSelf)
			{
				CGameData.Instance.PlusArtiGem = cnt;
				
				CGameData.Instance.Save();			
			}
			else
			{
				if(CGameData.Instance.m_bIsKorean)
				{
					title = "공유를 완료였습니다";
				}
				else
				{
					title = "It was completed a share";
				}
			}
			
			// The message is shown in the BUYGEM popup, whose buttons then carry on the theme
			// progression.
			CStaticValues.m_PopManager[CPopupManager.ePopup.BUYGEM].Show(title);
		}
		else
		{
			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"실패 하였습니다", GetGemCallback);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK,"Failed", GetGemCallback);
			}
		}		
	}
}
