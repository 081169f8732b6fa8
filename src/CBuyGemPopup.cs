/*
 * A result popup with replay, next-chapter and camp actions that move the player's theme progress
 * forward. Show fills the localized button labels and a message passed in by the caller, then
 * centres the popup horizontally. Each action first checks whether the theme just played is the
 * furthest one opened. If it is, the action unlocks the next theme, recalculates achievements,
 * submits a high score and saves, and only then rebuilds a map or loads the MenuMode scene.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CBuyGemPopup : CPopupBase
{
	/*~ member veriable ~*/
	public GameObject m_ReplayObj;
	public GameObject m_NextObj;
	public GameObject m_Label;

	/*~ functions ~*/
	//--------------------------------------------------------------
	private void Start()
	{
	}
	//--------------------------------------------------------------
	private void Update()
	{

    }
	// on key event
	public override bool HideByEscKey()	{	OnNextGameCallback();	return true;	}
	// popup show
	public override void Show(string str)
	{
		if(CGameData.Instance.m_bIsKorean)
		{
			m_ReplayObj.GetComponent<UILabel>().text = "다시하기";
			m_NextObj.GetComponent<UILabel>().text = "다음챕터";
		}
		else
		{
			m_ReplayObj.GetComponent<UILabel>().text = "Replay";
			m_NextObj.GetComponent<UILabel>().text = "Next Chapter";
		}
		base.Show();
		m_Label.GetComponent<UILabel>().text = str;
		// Only x is reset to 0. y keeps its current value, and z becomes 0 through the
		// two-argument Vector3 constructor.
		transform.localPosition = new Vector3(0,transform.localPosition.y);
	}
	// remake new game button callbak
	public void OnReGameCallback()
	{
		// Replay unlocks the next theme but leaves m_CurPlayTheme unchanged, so the same theme is
		// rebuilt. For example, current 5 with 5 opened becomes 6 opened with current still 5.
		if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{
			CGameData.Instance.m_OpendThemeCnt ++;
		  	
            CGameData.Instance.CalAchievement();

			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
			}
			// The submitted score is the opened count plus one, so it is 7 after the sixth theme
			// is opened.
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
	}
	public void OnNextGameCallback()
	{
		if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{
			CGameData.Instance.m_OpendThemeCnt ++;
			CGameData.Instance.m_CurPlayTheme ++;
            CGameData.Instance.CalAchievement();

			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
			}
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}
		else
		{
			// Finishing an earlier theme only moves on to the next one, with no unlock, score or
			// save.
			CGameData.Instance.m_CurPlayTheme ++;
		}
		CStaticValues.m_PopManager.HideAll();
		CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
	}

	// camp callback
	public void OnCampCallback()
	{
		if( CGameData.Instance.m_CurPlayTheme == CGameData.Instance.m_OpendThemeCnt )
		{
			CGameData.Instance.m_OpendThemeCnt ++;
		  
            CGameData.Instance.CalAchievement();

			if(CGameData.Instance.m_OpendThemeCnt>10)
			{
				CGameData.Instance.m_bIsShowAutoModeExplain = false;
			}
			// Camp moves the current theme to the newly opened one before switching to the menu
			// scene. Unlike the other actions, it does not hide the popups first.
			CGameData.Instance.m_CurPlayTheme = CGameData.Instance.m_OpendThemeCnt;
			CGoogleManager.Instance.SendHighScore((long)CGameData.Instance.m_OpendThemeCnt+1);
			CGameData.Instance.Save();
		}

		Application.LoadLevel("MenuMode");
	}
}
