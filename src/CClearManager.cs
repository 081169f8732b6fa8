/*
 * Plays the stage result banner. Show labels it CLEAR!! or FAIL!!, spawns a flower particle effect
 * on a clear, and starts a scale tween on the title backing. OnEndCallback hides that backing and
 * passes control either to the CLEAR popup, with coin, gem and monster or rune counts, or to the
 * hero's fail popup. Hide moves the panel off screen and destroys the spawned effect.
 */
using UnityEngine;

/*~ def. ~*/

/*~ functions ~*/
public class CClearManager : CPopupBase
{
	/*~ member veriables ~*/
	public GameObject m_FlowerObj;
	public GameObject m_TitleBackBackObj;
	public Transform m_FlowerParent;
	public GameObject m_ClearLabelParent;
	public GameObject m_ClearLabel;
	private GameObject m_FlowerClon = null;
	private bool m_bIsClear = false;

	/*~ functions ~*/
	// hide
	public override void Hide()
	{
        // The panel is hidden by moving it to x -10000 rather than deactivating it; Show brings it
        // back by setting x to 0.
        transform.localPosition = new Vector3(-10000, transform.localPosition.y);
		CStaticValues.m_PopManager.Hide();		

		// The clone exists only after a clear, so this check covers failed results and repeated
		// Hide calls.
		if(m_FlowerClon != null)
		{
			DestroyImmediate(m_FlowerClon);
			m_FlowerClon = null;
		}
	}
	// show
	public override void Show(bool bIsClear)
	{
		m_TitleBackBackObj.transform.localPosition = new Vector3(0,m_TitleBackBackObj.transform.localPosition.y);
		transform.localPosition = new Vector3(0,transform.localPosition.y);

		if(bIsClear)
		{
			m_ClearLabel.GetComponent<UILabel>().text = "CLEAR!!";
			m_FlowerClon = Instantiate(m_FlowerObj) as GameObject;
			m_FlowerClon.transform.SetParent(m_FlowerParent);
			m_FlowerClon.transform.localPosition = Vector2.zero;
			m_FlowerClon.transform.localScale = Vector2.one;
			m_FlowerClon.GetComponent<ParticleSystem>().Play();
		}
		else
		{
			m_ClearLabel.GetComponent<UILabel>().text = "FAIL!!";
		}

		// Stored so that OnEndCallback, which is called separately after Show, knows which result
		// to route.
		m_bIsClear = bIsClear;
		m_TitleBackBackObj.GetComponent<TweenScale>().PlayForward();
	}
	public void OnPlayBackEffect(){}
	public void OnEndCallback()
	{
		m_TitleBackBackObj.transform.localPosition = new Vector3(-10000,m_TitleBackBackObj.transform.localPosition.y);
		if(m_bIsClear)
		{
			if(CGameData.Instance.m_bIsPlayVib)
			{
				Handheld.Vibrate();

			}
			// Run mode passes the rune count as the third value; every other mode passes the
			// number of monsters killed.
			if(CMapManager.m_Type != CMapManager.eMode.RUNMODE)
			{
                CStaticValues.m_PopManager[CPopupManager.ePopup.CLEAR].Show(CGameData.Instance.m_GainCoinCnt, CGameData.Instance.m_GainGemCnt, CGameData.Instance.m_KillMobCnt);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.CLEAR].Show(CGameData.Instance.m_GainCoinCnt, CGameData.Instance.m_GainGemCnt, CGameData.Instance.m_GainRuneCnt);
			}
		}
		else
		{
			CStaticValues.m_Hero.ShowFailPopUp();
		}
	}
	//--------------------------------------------------------------
	private void Start()
	{
    }
	//--------------------------------------------------------------
	private void Update()
	{

    }
}
