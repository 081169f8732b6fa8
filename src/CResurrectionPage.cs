/*
 * Rebirth page built on the costume page. It owns the list of upgrade rows and the rebirth button.
 * CheckHaveEnoughPoint enables rebirth only once at least 1000 themes are opened. It shows
 * remaining and obtainable points, then asks each row to refresh. The rebirth button opens an
 * OK/cancel popup, and only its confirmation applies the rebirth, rebuilds the map and saves.
 */
using UnityEngine;

public class CResurrectionPage : CCostumePage 
{
	public GameObject	m_ScrollView;	
	public Transform 	m_GridObj;
	public GameObject	m_ResurrectionBtn;
	
	public GameObject	m_TitleLabel;
	public GameObject 	m_BtnLabel;
	public GameObject	m_RemainPointLabel;
	public GameObject	m_PointLabel;
	
	
	public GameObject[] m_Items;
		
		
	// Use this for initialization
	void Start () 
	{
		// This Start hides the base Start, so the base affordability check is not run for this
		// page.
		CheckHaveEnoughPoint();
		SetLanguage();
	}
	
	/// <summary>
	/// Passes initialisation to every row, which makes each row recompute its affordability.
	/// </summary>
	public void Init()
	{
		for( int i = 0; i < m_Items.Length; i++ )
		{
			m_Items[i].GetComponent<CResurrectionItem>().Init();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void SetLanguage()
	{
		if( CGameData.Instance.m_bIsKorean == true )
		{
			m_TitleLabel.GetComponent<UILabel>().text = "환생하기(1000 챕터이상가능)";
			m_BtnLabel.GetComponent<UILabel>().text = "환생하기";
		}
		else
		{
			m_TitleLabel.GetComponent<UILabel>().text = "REBIRTH(+ 1000 CHAPTER)";
			m_BtnLabel.GetComponent<UILabel>().text = "REBIRTH";
		}
		
		foreach( GameObject item in m_Items )
		{
			item.GetComponent<CResurrectionItem>().SetLanguage();
		}
	}
	
	/// <summary>
	/// Toggles the rebirth button and colours the expected-points label red when disabled, green
	/// when enabled.
	/// </summary>
	public void CheckHaveEnoughTheme( bool bIsEnable )
	{
		if( bIsEnable == false )
		{
			m_ResurrectionBtn.GetComponent<UIButton>().enabled = false;
			m_ResurrectionBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
			m_PointLabel.GetComponent<UILabel>().color = Color.red;
		}
		else
		{
			m_ResurrectionBtn.GetComponent<UIButton>().enabled = true;
			m_ResurrectionBtn.GetComponent<UIButton>().SetState(	UIButtonColor.State.Normal, false);
			m_PointLabel.GetComponent<UILabel>().color = new Color(75.0f/255.0f, 200.0f/255.0f, 65.0f/255.0f);
		}		
	}
	
	public void CheckHaveEnoughPoint()
	{
		CheckHaveEnoughTheme( CGameData.Instance.m_OpendThemeCnt >= 1000 );
		m_RemainPointLabel.GetComponent<UILabel>().text = CGameData.Instance.ResurrectionPoint.ToString();
		// Shows the points a rebirth would grant now, for example 4500 when 2500 themes are
		// opened.
		m_PointLabel.GetComponent<UILabel>().text = CResurrectionItem.GetResurrectionPoint(CGameData.Instance.m_OpendThemeCnt).ToString();
	
		foreach( GameObject item in m_Items )
		{
			item.GetComponent<CResurrectionItem>().CheckHaveEnoughPoint();
		}
	}
	
	public void OnResurrectionBtnClick()
	{
		int resurrentionpoint = CResurrectionItem.GetResurrectionPoint(CGameData.Instance.m_OpendThemeCnt);
		
		if( CGameData.Instance.m_bIsKorean == true )
		{
			// The popup reports the user's choice back through Callback; nothing changes until
			// then.
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show( CNormalPopup.eType.OK_CANCEL,
				                                      						   "환생을 하면 챕터와 골드와 스킬이 초기화 됩니다.\n\r" +
			                                      							   "환생하시겠습니까?\n\r"+
			                                      							   "획득 예상 포인트 " + resurrentionpoint , 
				                                      						   Callback, 0 );		
		}
		else
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show( CNormalPopup.eType.OK_CANCEL,
				                                      						   "If reincarnation is skill and gold and chapters are reset.\n\r" +
				                                      						   "Would you like to raincarnation?\n\r"+
				                                      						   "Acquisition Expected Points "  + resurrentionpoint , 
				                                      						   Callback, 0 );	
		}
	}
	
	public void Callback(bool result)
	{
		if( result == true )
		{
			// The points are recomputed at confirmation time rather than reused from the popup
			// text. The map is rebuilt for the current theme before the state is saved.
			CGameData.Instance.SetResurrection( CResurrectionItem.GetResurrectionPoint(CGameData.Instance.m_OpendThemeCnt) );
			CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, false,false);
			CGameData.Instance.Save();
		}
	}
}
