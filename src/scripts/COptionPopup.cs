/*
 * Runs the options/pause popup. Toggle clicks copy the toggle's value into the shared CGameData
 * settings, most also show or hide a matching "No" marker, apply any side effect (music, helmet,
 * labels) and save. Show reads the same settings back into the toggles, relabels everything
 * through SetLanguage, hides the joystick and shows the AdMob banner. Hide removes the banner and,
 * outside MAINGAME and RUNMODE, brings the joystick back. Start must run before Show or any
 * handler, since they use the UIToggle references it caches.
 */
using UnityEngine;

public class COptionPopup : CPopupBase {
	public GameObject m_TitleLabelObj;
	public GameObject m_PushLabelObj;
	public GameObject m_LanguageLabelObj;
	public GameObject m_EffSndLabelObj;
	public GameObject m_BGMLabelObj;
	public GameObject m_EffectLabelObj;
	public GameObject m_GiveUpLabelObj;
	public GameObject m_HelmetLabelObj;
    public GameObject m_VibLabelObj;
    public GameObject m_ExitLabelObj;

	public GameObject m_PushBtnObj;
	public GameObject m_EffSndBtnObj;
	public GameObject m_BgmBtnObj;
	public GameObject m_CampBtnObj;
	public GameObject m_EffectBtnObj;
	public GameObject m_LanguageBtnObj;
	public GameObject m_HelmetBtnObj;
    public GameObject m_VibBtnObj;

	private UIToggle m_BGM = null;
	private UIToggle m_EffSnd = null;
	private UIToggle m_Eff = null;
	private UIToggle m_Language = null;
	private UIToggle m_Helmet = null;
    private UIToggle m_Vib = null;
    private UIToggle m_Push = null;

    /// <summary>
    /// Marker objects are shown when the matching setting is off, except the effect marker, which
    /// is shown while low mode is on.
    /// </summary>
    public GameObject m_EffectSndNoObj;
	public GameObject m_EffectNoObj;
	public GameObject m_BgmNoObj;
    public GameObject m_VibNoObj;
    public GameObject m_HelmetNoObj;
    public GameObject m_PushNoObj;
    
    /// <summary>
    /// Returns true, where the base popup returns false.
    /// </summary>
    public override bool HideByEscKey()
    {
        return true;
    }

	public void OnExitCallback(bool result)
	{
		if (result)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Closes every open popup first so the confirmation shows alone; only an OK answer reaches
	/// Application.Quit through OnExitCallback.
	/// </summary>
	public void OnExitBtnClick()
	{
        CStaticValues.m_PopManager.HideAll();

        if (CGameData.Instance.m_bIsKorean)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "종료하시겠습니까?", OnExitCallback, 0);
		}
		else
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Are you sure you want to quit?", OnExitCallback, 0);
		}
	}

	/// <summary>
	/// Caches the toggle components that Show and the click handlers read; calling those before
	/// this runs would hit null references.
	/// </summary>
	void Start () {
		m_BGM = m_BgmBtnObj.GetComponent<UIToggle>();
		m_EffSnd = m_EffSndBtnObj.GetComponent<UIToggle>();
		m_Eff = m_EffectBtnObj.GetComponent<UIToggle>();
		m_Language = m_LanguageBtnObj.GetComponent<UIToggle>();
		m_Helmet = m_HelmetBtnObj.GetComponent<UIToggle>();
        m_Vib = m_VibBtnObj.GetComponent<UIToggle>();
        m_Push = m_PushBtnObj.GetComponent<UIToggle>();
    }
	
	void Update () {
	}

	/// <summary>
	/// Hiding always removes the banner that Show displayed, but the joystick returns only in modes
	/// other than MAINGAME and RUNMODE.
	/// </summary>
	public override void Hide()
	{
		base.Hide();	

		CAdmobManager.Instance.Hide();
		if(CMapManager.m_Type != CMapManager.eMode.MAINGAME && CMapManager.m_Type != CMapManager.eMode.RUNMODE)
		{
			CStaticValues.m_JoyStick.Show();
		}
	}

	/// <summary>
	/// Rewrites every label from the m_bIsKorean flag; Show calls it on each open, so a language
	/// change made elsewhere appears the next time the popup opens.
	/// </summary>
	public void SetLanguage()
	{
		if(CGameData.Instance.m_bIsKorean == true)
		{
			m_PushLabelObj.GetComponent<UILabel>().text ="푸시";
			m_EffSndLabelObj.GetComponent<UILabel>().text = "효과음";
			m_BGMLabelObj.GetComponent<UILabel>().text = "배경음";
			m_EffectLabelObj.GetComponent<UILabel>().text = "과도한이팩트";
			m_GiveUpLabelObj.GetComponent<UILabel>().text = "챕터선택";            
            m_TitleLabelObj.GetComponent<UILabel>().text = "일시 정지";
            m_VibLabelObj.GetComponent<UILabel>().text = "진동";
            m_HelmetLabelObj.GetComponent<UILabel>().text = "투구보기";
            m_ExitLabelObj.GetComponent<UILabel>().text = "종료";
        }
		else
		{
			m_PushLabelObj.GetComponent<UILabel>().text ="NOTIFICATION";
			m_EffSndLabelObj.GetComponent<UILabel>().text = "SOUND EFFECTS";
			m_BGMLabelObj.GetComponent<UILabel>().text = "BGM";
			m_EffectLabelObj.GetComponent<UILabel>().text = "LOW MODE";
			m_GiveUpLabelObj.GetComponent<UILabel>().text = "TITLE";			
            m_TitleLabelObj.GetComponent<UILabel>().text = "PAUSE";
            m_VibLabelObj.GetComponent<UILabel>().text = "VIBRATION";
            m_HelmetLabelObj.GetComponent<UILabel>().text = "HELMET";
            m_ExitLabelObj.GetComponent<UILabel>().text = "EXIT";
        }
		if(CGameData.Instance.m_bIsKorean == true)
		{
			m_LanguageLabelObj.GetComponent<UILabel>().text = "한국어";
		}
		else
		{
			m_LanguageLabelObj.GetComponent<UILabel>().text = "ENGLISH";
		}
	}

	public void GoogleLogInCallback(bool result)
	{
		if(result)
		{
			if(CGameData.Instance.m_bIsKorean == true)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "로그인에 성공하였습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Login successful");
			}
		}
		else
		{
			if(CGameData.Instance.m_bIsKorean == true)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "로그인에 실패하였습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Login failed");
			}
		}
	}

	/// <summary>
	/// If already connected, only an OK notice is shown; otherwise login starts and
	/// GoogleLogInCallback reports the result.
	/// </summary>
	public void OnGoogleLogInBtnClick()
	{
		// A negative x means HideEndCallback has parked the popup off-screen after hiding, so
		// clicks arriving then are ignored; the other handlers use the same guard.
		if(transform.localPosition.x < 0) return;

		if(CGoogleManager.Instance.bIsConnected)
		{
			CStaticValues.m_PopManager.HideAll();
			if(CGameData.Instance.m_bIsKorean == true)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "이미 로그인되었습니다.");
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Already logged.");
			}
		}
		else
		{
			CStaticValues.m_PopManager.HideAll();
			CGoogleManager.Instance.Login(GoogleLogInCallback);
		}
	}

    public void OnPushBtnClick()
    {
        if (transform.localPosition.x < 0) return;

        CGameData.Instance.m_bIsSendPush = m_Push.value;
        m_PushNoObj.SetActive(!m_Push.value);
        CGameData.Instance.Save();
    }

    public void OnVibBtnClick()
    {
        if (transform.localPosition.x < 0) return;

        CGameData.Instance.m_bIsPlayVib = m_Vib.value;
        m_VibNoObj.SetActive(!CGameData.Instance.m_bIsPlayVib);
        CGameData.Instance.Save();
    }

    /// <summary>
    /// Updates the hero's helmet right away as well as the stored flag, so the change is visible
    /// without reopening.
    /// </summary>
    public void OnHelmetBtnClick()
    {
        if (transform.localPosition.x < 0) return;

        CGameData.Instance.m_bisShowHelmet = m_Helmet.value;
        CStaticValues.m_Hero.SetHelmetVisible(m_Helmet.value);
        m_HelmetNoObj.SetActive(!CGameData.Instance.m_bisShowHelmet);
        CGameData.Instance.Save();
    }

	/// <summary>
	/// The toggle's on state means Korean. Labels are rewritten immediately, then m_bIsChangeLan is
	/// raised and the map manager is notified after saving.
	/// </summary>
	public void OnLanguageBtnClick()
	{
		if(transform.localPosition.x < 0) return;

		CGameData.Instance.m_bIsKorean = m_Language.value;
		SetLanguage();		

		CGameData.Instance.m_bIsChangeLan = true;
		CGameData.Instance.Save();
		CStaticValues.m_MapManager.ChangeLanEvent();
	}

	/// <summary>
	/// Labels are set first, then the open tween starts, then the toggles load from CGameData; the
	/// final position (0, -239) replaces the zero position that base.Show sets.
	/// </summary>
	public override void Show()
	{
		SetLanguage();
		base.Show();		
		// The camp button is hidden in MEUN mode and shown in every other mode.
		m_CampBtnObj.SetActive(!(CMapManager.m_Type == CMapManager.eMode.MEUN));

		m_BGM.value	= CGameData.Instance.m_bIsBGMPlay; 
		m_EffSnd.value = CGameData.Instance.m_bIsEffSndPlay;
		// The effects toggle is the inverse of low mode: with low mode on, the toggle shows off
		// and the "No" marker is active.
		m_Eff.value = !CGameData.Instance.m_bIsLowMode;
        m_Push.value = CGameData.Instance.m_bIsSendPush;

        m_PushNoObj.SetActive(!m_Push.value);
        m_EffectNoObj.SetActive(CGameData.Instance.m_bIsLowMode);
		m_EffectSndNoObj.SetActive(!m_EffSnd.value);	
		m_BgmNoObj.SetActive(!m_BGM.value);
		m_Language.value = CGameData.Instance.m_bIsKorean;
        m_Vib.value = CGameData.Instance.m_bIsPlayVib;
        m_Helmet.value = CGameData.Instance.m_bisShowHelmet;

        m_VibNoObj.SetActive(!CGameData.Instance.m_bIsPlayVib);
        m_HelmetNoObj.SetActive(!CGameData.Instance.m_bisShowHelmet);

        CStaticValues.m_JoyStick.Hide();
        CAdmobManager.Instance.Show();

        transform.localPosition = new Vector3(0, -239);
    }

	/// <summary>
	/// Does nothing while the hero's new-game acting flag is set; otherwise opens the OPTION popup
	/// through the manager.
	/// </summary>
	public void OnPauseBtnClick()
	{
		if(CStaticValues.m_Hero.m_bIsNewGameActing) return;
		CStaticValues.m_PopManager[CPopupManager.ePopup.OPTION].Show();	
	}

	/// <summary>
	/// Clears CBackgroundMain.m_bIsCallFromStart before loading title_1, so the flag is false when
	/// that scene starts.
	/// </summary>
	public void OnCampBtnClick()
	{		
		Hide();
        
        CBackgroundMain.m_bIsCallFromStart = false;
        Application.LoadLevel("title_1");
	}

	public void OnContinueBtnClick()
	{
		Hide();
	}

	public void OnEffeSndRBtnClick()
	{
		if(transform.localPosition.x < 0) return;

		CGameData.Instance.m_bIsEffSndPlay = m_EffSnd.value;
		m_EffectSndNoObj.SetActive(!m_EffSnd.value);
		CGameData.Instance.Save();
	}

	/// <summary>
	/// Turning music on restarts the BGM for the current CGameData theme; turning it off calls
	/// StopAll on the sound player.
	/// </summary>
	public void OnBgmRBtnClick()
	{
		if(transform.localPosition.x < 0) return;

		CGameData.Instance.m_bIsBGMPlay = m_BGM.value;
		m_BgmNoObj.SetActive(!m_BGM.value);
		
		if(CGameData.Instance.m_bIsBGMPlay)
		{
			CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);
		}
		else
		{
			CStaticValues.m_SoundPlayer.StopAll();
		}
		CGameData.Instance.Save();
	}

	/// <summary>
	/// Low mode is stored as the inverse of the toggle, matching the inversion in Show.
	/// </summary>
	public void OnEffectBtnClick()
	{
		if(transform.localPosition.x < 0) return;

		CGameData.Instance.m_bIsLowMode = !m_Eff.value;
		m_EffectNoObj.SetActive(CGameData.Instance.m_bIsLowMode);
		CGameData.Instance.Save();
	}
}
