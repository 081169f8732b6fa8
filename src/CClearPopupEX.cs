/*
 * A variant of the clear popup that shows the player's total gold, gems and rune stones instead of
 * the gains from this stage. It also relabels the share and replay buttons as chapter select and
 * camp. Showing it starts the ghost mode timer, schedules a matching local notification and calls
 * PlusGoods. OnGoToTitle and OnGoToCamp auto-save and then load the title scene or the menu scene.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CClearPopupEX : CClearPopup
{
	/*~ functions ~*/
	//--------------------------------------------------------------
	// popup show
	public override void Show(int gold, int gem, int killmobCnt)
	{		
		if(CGameData.Instance.m_bIsKorean)
		{
			m_GainGoldObj.GetComponent<UILabel>().text = "획득한 골드";
			m_GainGemObj.GetComponent<UILabel>().text = "획득한 보석";
			m_KillMobObj.GetComponent<UILabel>().text = "획득한 룬스톤";
			m_ShareObj.GetComponent<UILabel>().text = "챕터선택";
			m_ReplayObj.GetComponent<UILabel>().text = "캠프";
		}
		else
		{
			m_GainGoldObj.GetComponent<UILabel>().text = "Obtained Gold";
			m_GainGemObj.GetComponent<UILabel>().text = "Obtained Gem";
			m_KillMobObj.GetComponent<UILabel>().text = "Obtained Rune";
			m_ShareObj.GetComponent<UILabel>().text = "Chapter Select";
			m_ReplayObj.GetComponent<UILabel>().text = "Camp";
		}
        // The base Show is not called, so no countdown is set here. This popup plays its own scale
        // tween and notifies the popup manager directly.
        transform.localPosition = Vector2.zero;
		GetComponent<TweenScale>().PlayForward();
		CStaticValues.m_PopManager.Show();

        transform.localPosition = new Vector2(0, transform.localPosition.y);
		m_MapNameObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme, false);
		m_GoldObj.GetComponent<UILabel>().text = CGameData.Instance.Money.ToString();
		m_GemObj.GetComponent<UILabel>().text = CGameData.Instance.Cash.ToString();
		m_MobObj.GetComponent<UILabel>().text = CGameData.Instance.ArtiGem.ToString();

        // The ghost mode timer and the notification below are given the same 2, 0, 0 arguments.
        CGameData.Instance.m_GhostModeTimer.Start(2, 0, 0);

        if (CGameData.Instance.m_bIsKorean)
		{
			CNotiManager.AddNoti( (int)CNotiManager.eType.GHOST_MODE, "진격의용사", "고스트모드오픈!!" ,"용사님!!", 2, 0, 0 );
		}
		else
		{
			CNotiManager.AddNoti( (int)CNotiManager.eType.GHOST_MODE, "The Lancer Attack", "GhostMode Open!! " ,"Hurry!!", 2, 0, 0 );
		}
        CGameData.Instance.PlusGoods();
	}
	
	public void OnGoToTitle()
	{
		CBackgroundMain.m_bIsCallFromStart = false;
		CGoogleManager.Instance.AutoSave();
		Application.LoadLevel("title_1");		
	}

	public void OnGoToCamp()
	{
        // Going to camp hides the popup first; going to the title does not.
        Hide();
		CGoogleManager.Instance.AutoSave();
		Application.LoadLevel("MenuMode");		
	}
}
