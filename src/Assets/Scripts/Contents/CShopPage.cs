/*
 * Drives the shop page. Init sets the auto-catch options, the box title and the bonus tags in
 * Korean or English, depending on CGameData.m_bIsKorean. It then initializes each CShopItem1 and
 * sets the auto-catch buttons through CheckHaveEnoughMoney. Each OnBuy handler passes a product id
 * and a matching result callback to CBillingManager.BuyItem. On a true result, each callback sends
 * a Google Analytics event, credits gems (PlusCash) or rune stones (PlusArtiGem), calls Save and
 * shows an OK popup. The 100-run auto-catch is bought with in-game gems through a confirm popup
 * instead of billing, and CGameData.m_AutoSpiderKillCnt is shared state whose negative value marks
 * the unlimited option as owned.
 */
using UnityEngine;

public class CShopPage : CBasePage 
{
	public GameObject		m_SecViewAdsObj			= null;
	public GameObject		m_FourthTitleObj		= null;
	public GameObject		m_FourthExplain			= null;
	/// <summary>
	/// Bonus tag labels: entries 0 and 1 get the rune-stone text and every entry from index 2 on
	/// gets the gem text, so Init needs at least two entries here.
	/// </summary>
	public GameObject[]		m_PlusObj				= null;

	/// <summary>
	/// Shop item objects; Init calls CShopItem1.Init on each one, so every entry must carry that
	/// component.
	/// </summary>
	public GameObject[]		m_Item					= null;

	public GameObject		m_AutoOpen100			= null;
	public GameObject		m_AutoForever			= null;

	public GameObject		m_Auto100Btn			= null;
	public GameObject		m_AutoForeverBtn		= null;

	public CShopPage()
	{

	}

	// Use this for initialization
	public override void Init () 
	{
		if(CGameData.Instance.m_bIsKorean)
		{
			m_AutoOpen100.GetComponent<UILabel>().text	= "자동거미잡기 100회";
			m_AutoForever.GetComponent<UILabel>().text	= "무한 자동거미잡기";

			m_SecViewAdsObj.GetComponent<UILabel>().text	= "광고보기";
			m_FourthTitleObj.GetComponent<UILabel>().text	= "고급상자";
			m_FourthExplain.GetComponent<UILabel>().text	= "획득할 수 있는 아이템.[27bdfc][에픽]";

			m_PlusObj[0].GetComponent<UILabel>().text		= "추가룬스톤";
			m_PlusObj[1].GetComponent<UILabel>().text		= "추가룬스톤";
			for(int i = 2; i < m_PlusObj.Length; i++)
			{
				m_PlusObj[i].GetComponent<UILabel>().text	= "추가잼";
			}
		}
		else
		{
			m_AutoOpen100.GetComponent<UILabel>().text	= "Auto Spider catching 100Times";
			m_AutoForever.GetComponent<UILabel>().text	= "Infinity Auto-catching spider";

			m_SecViewAdsObj.GetComponent<UILabel>().text	= "View Ads";
			m_FourthTitleObj.GetComponent<UILabel>().text	= "Advanced box";
			m_FourthExplain.GetComponent<UILabel>().text	= "Items that can be obtained.[27bdfc][Epic]";

			m_PlusObj[0].GetComponent<UILabel>().text		= "Add Rune";
			m_PlusObj[1].GetComponent<UILabel>().text		= "Add Rune";
			for(int i = 2; i < m_PlusObj.Length; i++)
			{
				m_PlusObj[i].GetComponent<UILabel>().text	= "Add Gem";
			}

		}

		for (int i = 0; i < m_Item.Length; i++)
		{
			m_Item[i].GetComponent<CShopItem1>().Init();
		}

		// Runs last so the auto-catch buttons match the current gem balance and auto-catch count
		// each time the page is opened through Visible(true).
		CheckHaveEnoughMoney ();
	}
	

	public void CheckHaveEnoughMoney()
	{
		// A negative count means the unlimited option was bought (AutoForever sets -1), so both
		// buttons are locked and the Cash check below is skipped.
		if (CGameData.Instance.m_AutoSpiderKillCnt < 0)
		{
			m_Auto100Btn.GetComponent<UIButton>().enabled = false;
			m_Auto100Btn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

			m_AutoForeverBtn.GetComponent<UIButton>().enabled = false;
			m_AutoForeverBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

			return;
		}

		// Only the 100-run button depends on Cash, tested against the 1000-gem price that Auto100
		// takes: Cash 999 disables it and Cash 1000 enables it. The unlimited button keeps
		// whatever state it already had.
		if (1000 > CGameData.Instance.Cash)
		{
			m_Auto100Btn.GetComponent<UIButton>().enabled = false;
			m_Auto100Btn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		}
		else
		{
			m_Auto100Btn.GetComponent<UIButton>().enabled = true;
			m_Auto100Btn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
		}
	}

	/// <summary>
	/// Billing callback for product "gem1000". A false result does nothing. A true result logs the
	/// purchase, passes 200 to PlusCash, saves and reports 200 gems. Krw5000 through Krw100000
	/// follow the same steps with 1100, 2600, 16000 and 34000.
	/// </summary>
	public void Krw1000(bool result)
	{
		if (result)
		{
			CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Krw1000");
			

			CGameData.Instance.PlusCash = 200;
			// Saved before the popup, so the credit is stored regardless of what happens with the
			// OK-only message.
			CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "보석 200개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Gem has acquired a 200", null);
			}
		}
	}

	public void Krw5000(bool result)
	{
		if (result)
		{
			CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Krw5000");

			CGameData.Instance.PlusCash = 1100;
			CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "보석 1100개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Gem was awarded the 1100", null);
			}
		}
	}

	public void Krw10000(bool result)
	{
		if (result)
		{
			CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Krw10000");

			CGameData.Instance.PlusCash = 2600;
			CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "보석 2600개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Gem was awarded the 2600", null);
			}
		}
	}

	public void Krw50000(bool result)
	{
		if (result)
		{
			CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Krw50000");

			CGameData.Instance.PlusCash = 16000;
			CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "보석 16000개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Gem was awarded the 16000", null);
			}
		}
	}

	public void Krw100000(bool result)
	{
		if (result)
		{
			CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Krw100000");

			CGameData.Instance.PlusCash = 34000;
			CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "보석 34000개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Gem was awarded the 34000", null);
			}
		}
	}

	

	/// <summary>
	/// Billing callback for "rune1000": on success it passes 40 to PlusArtiGem, saves and reports
	/// 40 rune stones. Rune5000 and Rune10000 do the same with 240 and 1000.
	/// </summary>
	public void Rune1000(bool result)
	{
		if (result)
		{
				CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Rune1000");

				CGameData.Instance.PlusArtiGem = 40;
				CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "룬스톤 40개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "RuneStone was awarded the 40", null);
			}
		}
	}

	public void Rune5000(bool result)
	{
		if (result)
		{
				CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Rune5000");

				CGameData.Instance.PlusArtiGem = 240;
				CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "룬스톤 240개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "RuneStone was awarded the 240", null);
			}
		}
	}

	public void Rune10000(bool result)
	{
		if (result)
		{
				CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Rune10000");

				CGameData.Instance.PlusArtiGem = 1000;
				CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "룬스톤 1000개를 획득 하였습니다", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "RuneStone was awarded the 1000", null);
			}
		}
	}

	/// <summary>
	/// Result of OnAuto100's OK/Cancel popup, not of billing. On true it saves and shows the
	/// message, then applies MinusCash = 1000 and adds 100 runs (a count of 30 becomes 130). It
	/// then calls CAutoSpiderManager.Invalidate and saves again so the new balance and count are
	/// stored.
	/// </summary>
	public void Auto100(bool result)
	{
		if (result)
		{
				CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "Auto100");

				CGameData.Instance.Save();

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "자동거미잡기 100회", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Automatic catching spiders charged 100 times", null);
			}

			CGameData.Instance.MinusCash = 1000;
			CGameData.Instance.m_AutoSpiderKillCnt += 100;
			CAutoSpiderManager.Instance.Invalidate();

			CGameData.Instance.Save();
		}
	}

	/// <summary>
	/// Billing callback for "spider". On success it sets the -1 marker that CheckHaveEnoughMoney
	/// reads as unlimited and calls Invalidate. It locks both buttons directly, since
	/// CheckHaveEnoughMoney is not called here, and then saves.
	/// </summary>
	public void AutoForever(bool result)
	{
		if (result)
		{
				CGoogleAnalyticsManager.Instance.SendEvent("캐쉬상점결과", "AutoForever");

			if(CGameData.Instance.m_bIsKorean)
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "자동거미잡기 무제한", null);
			}
			else
			{
				CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
					CNormalPopup.eType.OK, "Infinity Auto catching spider", null);
			}

				CGameData.Instance.m_AutoSpiderKillCnt = -1;
				CAutoSpiderManager.Instance.Invalidate();

				m_Auto100Btn.GetComponent<UIButton>().enabled = false;
				m_AutoForeverBtn.GetComponent<UIButton>().enabled = false;

				m_Auto100Btn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
				m_AutoForeverBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

				CGameData.Instance.Save();
		}
	}


	/// <summary>
	/// Each OnBuy handler pairs a store product id with its callback. The id and the granted amount
	/// differ: "gem1000" goes to Krw1000, which grants 200 gems.
	/// </summary>
	public void OnBuyGem1()
	{
		CBillingManager.Instance.BuyItem("gem1000", Krw1000);
	}

	public void OnBuyGem2()
	{
		CBillingManager.Instance.BuyItem("gem5000", Krw5000);
	}

	public void OnBuyGem3()
	{
		CBillingManager.Instance.BuyItem("gem10000", Krw10000);
	}

	public void OnBuyGem50000()
	{
		CBillingManager.Instance.BuyItem("gem50000", Krw50000);
	}

	public void OnBuyGem100000()
	{
		CBillingManager.Instance.BuyItem("gem100000", Krw100000);
	}

	

	/// <summary>
	/// Despite its name, this buys the "rune1000" product; OnBuyGem5 likewise buys "rune5000".
	/// </summary>
	public void OnBuyGem4()
	{
		CBillingManager.Instance.BuyItem("rune1000", Rune1000);
	}

	public void OnBuyGem5()
	{
		CBillingManager.Instance.BuyItem("rune5000", Rune5000);
	}

	public void OnBuyRune10000()
	{
		CBillingManager.Instance.BuyItem("rune10000", Rune10000);
	}

	/// <summary>
	/// Spends gems instead of going through billing: only an OK/Cancel popup is shown, and Auto100
	/// receives its result.
	/// </summary>
	public void OnAuto100()
	{
		if(CGameData.Instance.m_bIsKorean)
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
				CNormalPopup.eType.OK_CANCEL, "보석 1,000개를 이용하여 구입하시겠습니까?", Auto100, 0);
		}
		else
		{
			CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(
				CNormalPopup.eType.OK_CANCEL, "Would you buy Gem with 1,000?", Auto100, 0);
		}
	}

	public void OnAutoForever()
	{
		CBillingManager.Instance.BuyItem("spider", AutoForever);
	}
}
