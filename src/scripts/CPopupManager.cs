/*
 * Manages a set of modal popups indexed by ePopup, with one BoxCollider acting as the blocking
 * backdrop. Start sizes the collider from two corner objects and caches each popup's CPopupBase.
 * Reading a popup through the indexer makes it current and calls Show, which hides the joystick,
 * stops the hero, dims the screen and enables the collider. Hide undoes this and may set the hero
 * moving again. Update sends the Escape key to the current popup, or opens options or the quit
 * prompt.
 */
using UnityEngine;
using System.Collections;

public class CPopupManager : MonoBehaviour {
	
	public enum ePopup : int
	{
		NONE = -1,
		BUYGEM = 0,
		MADANG,
		KINGSTRESURE,
		FAIL,
		CLEAR,
		OPTION,		
		RESURRECTION,
        CLEAR_FIRST,
		NORMAL,
        CLOUD,
        CREDIT,
        ENERGY,
        BOXOPEN,
        COUPON,
        ACHIEVEMENT,
        MAX
	}	

	public GameObject m_LeftTopObj;
	public GameObject m_RightBotObj;
	public GameObject[] m_PopupObjs;

	private CPopupBase[] m_Popup;
	private ePopup m_Type = ePopup.NONE;

	/// <summary>
	/// Reading this indexer sets m_Type and shows the backdrop before returning the popup. Entries
	/// whose object was null are null.
	/// </summary>
	public CPopupBase this[ePopup idx]
	{
		get
		{
			m_Type = idx;
			Show();
			return m_Popup[(int)idx];
		}
	}

	void Start () {
		m_Popup = new CPopupBase[m_PopupObjs.Length];

		// For example, corners at (-400,300) and (400,-300) give an 800 by 600 collider.
		float width = m_RightBotObj.transform.localPosition.x - m_LeftTopObj.transform.localPosition.x;
		float height = m_LeftTopObj.transform.localPosition.y - m_RightBotObj.transform.localPosition.y;

		GetComponent<BoxCollider>().size = new Vector3(width, height);
		// The collider is enabled only while a popup is shown, and bIsVisible reads that state.
		GetComponent<BoxCollider>().enabled = false;
			
		for(int i=0; i<m_Popup.Length; ++i)
		{
			if(m_PopupObjs[i] == null)
			{ 
				continue;
			}
			m_Popup[i] = m_PopupObjs[i].GetComponent<CPopupBase>();
		}
	}
	
	public bool bIsVisible
	{
		get
		{
			return GetComponent<BoxCollider>().enabled;
		}
	}

	public void Show()
	{
        CStaticValues.m_JoyStick.Hide();
		if(CMapManager.m_Type != CMapManager.eMode.MEUN)
		{
            // Stops any restart queued by Hide, so a popup reopened within 0.5 s keeps the hero
            // from being set to MOVE.
            StopCoroutine("HeroActionCallback");
            if (CMapManager.m_Type != CMapManager.eMode.MAINGAME && CStaticValues.m_Hero.Action == CObjBase.eAction.MOVE)
			{
				CStaticValues.m_Hero.Action = CObjBase.eAction.IDLE;
			}
		}
		// CLEAR_FIRST opens without the half-alpha fade.
		if(m_Type != ePopup.CLEAR_FIRST)
		{
		    CStaticValues.m_FadeInAndOutManager.SetAlpha(0.5f);
		}
		GetComponent<BoxCollider>().enabled = true;
		GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed,false);
	}

	public void Hide()
	{
		if(CMapManager.m_Type != CMapManager.eMode.MAINGAME && CMapManager.m_Type != CMapManager.eMode.RUNMODE)
		{
			CStaticValues.m_JoyStick.Show();
        }
        // In auto mode, or in run mode, an idle hero is set to MOVE after 0.5 s. The coroutine is
        // started by name so that Show can stop it.
        if (CMapManager.m_Type != CMapManager.eMode.MEUN && CMapManager.m_Type != CMapManager.eMode.MAINGAME)
		{
			if(CGameData.Instance.m_bIsAutoMode)
			{
				if(CStaticValues.m_Hero.Action == CObjBase.eAction.IDLE)
				{
					StartCoroutine("HeroActionCallback");
				}
			}
			else
			{
				if(CMapManager.m_Type == CMapManager.eMode.RUNMODE)
				{
					if(CStaticValues.m_Hero.Action == CObjBase.eAction.IDLE)
					{
						StartCoroutine("HeroActionCallback");
					}
				}
			}
        }
		GetComponent<BoxCollider>().enabled = false;
		CStaticValues.m_FadeInAndOutManager.Hide();	
		// With m_Type back at NONE, the next Escape opens options or the quit prompt instead.
		m_Type = ePopup.NONE;
	}

	IEnumerator HeroActionCallback()
	{
		yield return new WaitForSeconds(0.5f);
		CStaticValues.m_Hero.Action = CObjBase.eAction.MOVE;
	}

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(CStaticValues.m_Hero.Action == CObjBase.eAction.VICTORY) return;

            if (CStaticValues.m_Hero.Pos < 0) return;

			if(CStaticValues.m_Hero.m_bIsEndGameActing || CStaticValues.m_Hero.m_bIsNewGameActing) return;
			
			if(m_Type == ePopup.NONE)
			{
				if(CMapManager.m_Type != CMapManager.eMode.MEUN)
				{
					this[ePopup.OPTION].Show();
				}
				else
				{
                    // The quit popup counts as open when it sits at x 0, so Escape toggles it.
                    if(CQuitPopup.Instance.transform.localPosition.x == 0)
                    {
                        CQuitPopup.Instance.Hide();
                    }
                    else
                    {
                        CQuitPopup.Instance.Show(CQuitPopup.eType.GOTITLE);
                    }
                }
			}
			else
			{
				// The current popup decides whether Escape closes it. If so, HideAll removes the
				// backdrop and every cached popup.
				if(m_Popup[(int)m_Type].HideByEscKey())
				{
					HideAll();
				}
			}
		}
	}

	public void HideAll()
	{
		Hide();

		for(int i=0; i<m_Popup.Length; ++i)
		{
			if(m_Popup[i] == null)
			{ 
				continue;
			}
			m_Popup[i].Hide();
		}
	}

	public void OnClick()
	{
	}

	public void Init()
	{
	}

	/// <summary>
	/// Toggles only the blocking collider, without fade or hero changes.
	/// </summary>
	public void ShowCollider()
	{
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void HideCollider()
	{
		GetComponent<BoxCollider>().enabled = false;
	}
}
