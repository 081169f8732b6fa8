/*
 * Pools the pickups (coins, gems, artifact gems, potions) and the hit, dust and death effects,
 * creating a fixed number of each in Init under the coin layer. Each pickup is in one of two
 * lists: an open list of free items and a close list of items in play. The Create methods move an
 * item from the front of the open list to the close list, the Remove methods move it back, and
 * Reset puts every pooled pickup back in the open list. The open lists start empty, so Reset must
 * run after Init before any pooled pickup can spawn. Effects have no open or close list: each kind
 * cycles through its pool with a wrapping index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCoinManager : MonoBehaviour {
	
	/// <summary>
	/// Pool sizes; Init creates exactly this many of each, and several loops below index the lists
	/// by these constants instead of by Count.
	/// </summary>
	readonly int MaxDamageNumCnt = 30;
	readonly int MaxPotionCnt = 20;
	readonly int MaxCoinCnt = 300;
	readonly int MaxDustCnt = 10;
	readonly int MaxDamageEffectCnt = 30;
	readonly int MaxGemCnt = 30;
	readonly int MaxArtiGemCnt = 30;
	readonly int MaxDieEffCnt = 20;

	/// <summary>
	/// Effect pools used as ring buffers, so the oldest entry is reused even if it is still
	/// playing.
	/// </summary>
	List<CDamageNumber> m_DamageNumberList = new List<CDamageNumber>();
	List<CHeroParticle> m_DustList = new List<CHeroParticle>();
	List<CHeroParticle> m_DamageEffectList = new List<CHeroParticle>();
	List<CHeroParticle> m_CriDamageEffectList = new List<CHeroParticle>();
	List<CHeroParticle> m_DieEffList = new List<CHeroParticle>();

	/// <summary>
	/// Every pooled instance of each pickup kind, created once in Init; Reset rebuilds the open and
	/// close lists from these.
	/// </summary>
	List<CCoinAndPositions> m_CoinList = new List<CCoinAndPositions>();
	List<CPotions> m_PotionList = new List<CPotions>();
	List<CGemS> m_GemList = new List<CGemS>();
	List<CGemS> m_ArtiGemList = new List<CGemS>();
	
	/// <summary>
	/// Free pickups; creation always takes index 0.
	/// </summary>
	List<CCoinAndPositions> m_OpenCoinList = new List<CCoinAndPositions>();
	List<CPotions> m_OpenPotionList = new List<CPotions>();
	List<CGemS> m_OpenGemList = new List<CGemS>();
	List<CGemS> m_OpenArtiGemList = new List<CGemS>();
	
	/// <summary>
	/// Pickups in play; only these are flagged by SetCloseCoinToHero and culled by
	/// CheckInCameraAndAnimationPlayOrStop.
	/// </summary>
	List<CCoinAndPositions> m_CloseCoinList = new List<CCoinAndPositions>();
	List<CPotions> m_ClosePotionList = new List<CPotions>();
	List<CGemS> m_CloseGemList = new List<CGemS>();
	List<CGemS> m_CloseArtiGemList = new List<CGemS>();

	public GameObject m_SoundObj;
	public GameObject m_CoinObj;
	public GameObject m_GemsObj;
	public GameObject m_PotionObj;
	public GameObject m_DustObj;
	public GameObject m_DieEffObj;

	public GameObject m_ObjPosObj;
	public GameObject m_CoinLayer;

	public GameObject m_CoinUIPosObj;
	public GameObject m_GemUIPosObj;
	public GameObject m_ArtiGemUIPosObj;

	public GameObject m_DamageEffectObj;
	public GameObject m_CriDamageEffectObj;

	public GameObject m_DamageNumberObj;

	/// <summary>
	/// Flags every coin, gem and artifact gem in play to head for the hero; potions are left alone.
	/// </summary>
	public void SetCloseCoinToHero() {
		for (int i = 0; i < m_CloseCoinList.Count; i++) {
			m_CloseCoinList[i].m_bIsGoToHero = true;
		}
		for (int i = 0; i < m_CloseArtiGemList.Count; i++) {
			m_CloseArtiGemList[i].m_bIsGoToHero = true;
		}
		for (int i = 0; i < m_CloseGemList.Count; i++) {
			m_CloseGemList[i].m_bIsGoToHero = true;
		}
	}

	/// <summary>
	/// Reset runs first, so every pickup is free before its base height changes; effects are
	/// stopped and moved to x = -8000, 10 above the new y.
	/// </summary>
	public void RePlaceYPos(float y) {
		Reset ();
		for (int i = 0; i < m_GemList.Count; i++) {
			m_GemList[i].OriginPos = y;
		}
		for (int i = 0; i < m_ArtiGemList.Count; i++) {
			m_ArtiGemList[i].OriginPos = y;
		}
		for (int i = 0; i < m_CoinList.Count; i++) {
			m_CoinList[i].OriginPos = y;
		}
		for (int i = 0; i < MaxPotionCnt; i++) {
			m_PotionList[i].OriginPos = y;
		}
		for (int i = 0; i < MaxDustCnt; i++) {
			m_DustList[i].Stop();
			m_DustList[i].Pos = new Vector2(-8000f, y + 10f);
		}
		for (int i = 0; i < MaxDamageEffectCnt; i++) {
			m_DamageEffectList[i].Stop();
			m_CriDamageEffectList[i].Stop();
			m_DamageEffectList[i].Pos = new Vector2(-8000f, y + 10f);
			m_CriDamageEffectList[i].Pos = new Vector2(-8000f, y + 10f);
		}
		for (int i = 0; i < MaxDieEffCnt; i++) {
			m_DieEffList[i].Stop();
			m_DieEffList[i].Pos = new Vector2(-8000f, y + 10f);
		}
	}

	/// <summary>
	/// Builds a new gem outside the pools, so Reset, RePlaceYPos and the culling pass never touch
	/// it. For idx 3 it sits at x = 3 * TileWidth, at the anchor's local y, and idx is also passed
	/// to PreInstallEX. bIsRune chooses the artifact gem UI target over the normal one.
	/// </summary>
	public CCoinAndPositions CreateGemForRunMode(int idx, GameObject anchor, bool bIsRune) {
		GameObject coin = new GameObject();
		CAniClipManager clip = coin.AddComponent<CAniClipManager>();
		clip.PreInstallEX("Mobs/Datas/gem", "Mobs/Images/gem", LayerMask.NameToLayer("coins"), "coins", idx, string.Empty, true);
		coin.name = "gem_" + idx;
		CGemS cash = coin.AddComponent<CGemS>();
		cash.OriginPos = anchor.transform.localPosition.y;
		coin.transform.SetParent(m_CoinLayer.transform);
		if (bIsRune) {
			cash.CoinUIPosObj = m_ArtiGemUIPosObj;
		}
		else {
			cash.CoinUIPosObj = m_GemUIPosObj;
		}
		cash.CreateForRunMode(new Vector2(idx*CConstValues.TileWidth , anchor.transform.localPosition.y), CStaticValues.m_Hero, bIsRune);
		return cash;
	}
	
	/// <summary>
	/// Works like CreateGemForRunMode but adds a CPotions, and its target is the coin UI position;
	/// bIsSuper is passed to the potion.
	/// </summary>
	public CCoinAndPositions CreatePotionForRunMode(int idx, GameObject anchor, bool bIsSuper) {
		GameObject potion = new GameObject();
		CAniClipManager clip = potion.AddComponent<CAniClipManager>();
		clip.PreInstallEX("Mobs/Datas/potion", "Mobs/Images/potion", LayerMask.NameToLayer("coins"), "coins", idx, string.Empty, true);
		potion.name = "gem_" + idx;
		CPotions cash = potion.AddComponent<CPotions>();
		cash.OriginPos = anchor.transform.localPosition.y;
		potion.transform.SetParent(m_CoinLayer.transform);
		cash.CoinUIPosObj = m_CoinUIPosObj;
		cash.CreateForRunMode(new Vector2(idx*CConstValues.TileWidth , anchor.transform.localPosition.y), CStaticValues.m_Hero, bIsSuper);
		return cash;
	}

	/// <summary>
	/// Coin version of the run-mode builders, with value set by CreateCoinForRunMode and not by the
	/// digit split in CreateCoin.
	/// </summary>
	public CCoinAndPositions CreateCoinForRunMode(int idx, GameObject anchor) {
		GameObject coin = new GameObject();
		CAniClipManager clip = coin.AddComponent<CAniClipManager>();
		clip.PreInstallEX("Mobs/Datas/coin", "Mobs/Images/coin", LayerMask.NameToLayer("coins"), "coins", idx, string.Empty, true);
		coin.name = "coin_" + idx;
		CCoinAndPositions cash = coin.AddComponent<CCoinAndPositions>();
		cash.OriginPos = anchor.transform.localPosition.y;
		coin.transform.SetParent(m_CoinLayer.transform);
		cash.CoinUIPosObj = m_CoinUIPosObj;
		cash.CreateCoinForRunMode(new Vector2(idx*CConstValues.TileWidth, anchor.transform.localPosition.y), CStaticValues.m_Hero);
		return cash;
	}

	/// <summary>
	/// Must run once before the other methods, which index the lists it fills. Every object takes
	/// its base height from m_ObjPosObj.
	/// </summary>
	public void Init() {
		float fPosy = m_ObjPosObj.transform.localPosition.y;
		//전부다 초기화
		for (int i = 0; i < MaxDamageNumCnt; i++) {
			GameObject fontObj = (GameObject)Instantiate(m_DamageNumberObj);
			CDamageNumber fontScript = fontObj.GetComponent<CDamageNumber>();
			fontScript.Originy = m_ObjPosObj.transform.localPosition.y;
			m_DamageNumberList.Add(fontScript);
			fontScript.transform.SetParent (m_CoinLayer.transform);
		}

		for (int i = 0; i < MaxArtiGemCnt; i++) {
			GameObject coinObj = (GameObject)Instantiate(m_GemsObj);
			// Sort order follows the pool index, so items in one pool draw in a fixed order.
			coinObj.GetComponent<CAniClipManager>().SetOrder(i);
			coinObj.name = "artigem_" + i;
			CGemS one = coinObj.GetComponent<CGemS>();
			one.m_Type = CGemS.eGemType.ARTIFACT;
			one.OriginPos = fPosy;
			m_ArtiGemList.Add(one);
			coinObj.transform.SetParent(m_CoinLayer.transform);
			one.CoinUIPosObj = m_ArtiGemUIPosObj;
		}
		for (int i = 0; i < MaxGemCnt; i++) {
			GameObject coinObj = (GameObject)Instantiate(m_GemsObj);
			coinObj.GetComponent<CAniClipManager>().SetOrder(i);
			coinObj.name = "gem_" + i;
			CGemS one = coinObj.GetComponent<CGemS>();
			one.m_Type = CGemS.eGemType.CASH;
			one.OriginPos = fPosy;
			m_GemList.Add(one);
			coinObj.transform.SetParent(m_CoinLayer.transform);
			one.CoinUIPosObj = m_GemUIPosObj;
		}
		for (int i = 0; i < MaxCoinCnt; i++) {
			GameObject coinObj = (GameObject) Instantiate(m_CoinObj);
			coinObj.GetComponent<CAniClipManager>().SetOrder(i);
			coinObj.name = "coin_" + i; 
			CCoinAndPositions oneCoin = coinObj.GetComponent<CCoinAndPositions>();
			oneCoin.OriginPos = fPosy;
			m_CoinList.Add(oneCoin);
			coinObj.transform.SetParent(m_CoinLayer.transform);
			oneCoin.CoinUIPosObj = m_CoinUIPosObj;
		}
		for (int i = 0; i < MaxPotionCnt; i++) {
			GameObject coinObj = (GameObject) Instantiate(m_PotionObj);
			coinObj.GetComponent<CAniClipManager>().SetOrder(i);
			coinObj.name = "potion_" + i;
			CPotions one = coinObj.GetComponent<CPotions>();
			one.OriginPos = fPosy;
			m_PotionList.Add(one);
			coinObj.transform.SetParent(m_CoinLayer.transform);
			one.CoinUIPosObj = m_CoinUIPosObj;
		}
		for (int i = 0; i < MaxDustCnt; i++) {
			GameObject obj = (GameObject)Instantiate(m_DustObj);
			obj.transform.SetParent (m_CoinLayer.transform);
			obj.name = "dust_" + i;
			// Effects get CHeroParticle added here and are parked at x = -8000 until Create places
			// them.
			CHeroParticle one = obj.AddComponent<CHeroParticle>();
			one.Init();
			one.Pos = new Vector2(-8000f, fPosy + 10f);
			m_DustList.Add(one);
		}
		for (int i = 0; i < MaxDamageEffectCnt; i++) {
			GameObject obj = (GameObject)Instantiate(m_DamageEffectObj);
			obj.transform.SetParent (m_CoinLayer.transform);
			obj.name = "DEffect_" + i;
			CHeroParticle sc = obj.AddComponent<CHeroParticle>();
			sc.Init();
			sc.Pos = new Vector2(-8000f, fPosy + 10f);
			m_DamageEffectList.Add(sc);

			obj = (GameObject)Instantiate(m_CriDamageEffectObj);
			obj.transform.SetParent (m_CoinLayer.transform);
			obj.name = "criDEffect_" + i;
			sc = obj.AddComponent<CHeroParticle>();
			sc.Init();
			sc.Pos = new Vector2(-8000f, fPosy + 10f);
			m_CriDamageEffectList.Add(sc);
		}

		for (int i = 0; i < MaxDieEffCnt; i++) {
			GameObject obj = (GameObject)Instantiate(m_DieEffObj);
			obj.transform.SetParent (m_CoinLayer.transform);
			obj.name = "DieEff_" + i;
			CHeroParticle sc = obj.AddComponent<CHeroParticle>();
			sc.Init();
			sc.Pos = new Vector2(-8000f, fPosy + 10f);
			m_DieEffList.Add(sc);
		}

	}
	/// <summary>
	/// Ring index for m_DustList; it goes back to 0 after the last entry.
	/// </summary>
	int CurDustMakeNum;//현재 설치 중인 파티클의 번호다.
	/// <summary>
	/// Shares CurDamageNumberMakeNumber with CreateDamageNumber, so both use one ring of 30. After
	/// entry 29 the index goes back to 0, and the oldest number is reused. In low mode nothing is
	/// shown and the index stays where it is.
	/// </summary>
	public void CreateMyDamageNumber(Vector2 pos, long num, int speed) {

		if (CGameData.Instance.m_bIsLowMode) {
			return;
		}
		m_DamageNumberList [CurDamageNumberMakeNumber].CreateMyDamageFont(pos, num, speed);
		CurDamageNumberMakeNumber++;
		if (CurDamageNumberMakeNumber >= m_DamageNumberList.Count) {
			CurDamageNumberMakeNumber = 0;
		}
	}
	int CurDamageNumberMakeNumber;
	public void CreateDamageNumber(Vector2 pos, long num, CDamageNumber.eDamageType type) {
		if (CGameData.Instance.m_bIsLowMode) {
			return;
		}
		m_DamageNumberList [CurDamageNumberMakeNumber].Create(pos, num, type);
		CurDamageNumberMakeNumber++;
		if (CurDamageNumberMakeNumber >= m_DamageNumberList.Count) {
			CurDamageNumberMakeNumber = 0;
		}
	}

	int CurDamageEffectMakeNumber;
	/// <summary>
	/// No low-mode check here, unlike the damage numbers and death effects, so hit effects still
	/// play in low mode.
	/// </summary>
	public void CreateDamageEffect(Vector2 pos) {
		m_DamageEffectList [CurDamageEffectMakeNumber].Create (pos);
		CurDamageEffectMakeNumber++;
		if (CurDamageEffectMakeNumber >= m_DamageEffectList.Count) {
			CurDamageEffectMakeNumber = 0;
		} 
	}

	int CurCriDamageEffectMakeNumber;
	public void CreateCriDamageEffect(Vector2 pos) {
		m_CriDamageEffectList [CurCriDamageEffectMakeNumber].Create (pos);
		CurCriDamageEffectMakeNumber++;
		if (CurCriDamageEffectMakeNumber >= m_CriDamageEffectList.Count) {
			CurCriDamageEffectMakeNumber = 0;
		} 
	}

	/// <summary>
	/// The bool passed to Create is true only for a LEFT direction.
	/// </summary>
	public void CreateDust(Vector2 pos, CAniClipManager.Direction dir) {
		m_DustList[CurDustMakeNum].Create (pos, dir == CAniClipManager.Direction.LEFT);
		CurDustMakeNum++;
		if (CurDustMakeNum >= m_DustList.Count) {
			CurDustMakeNum = 0;
		} 
	}

	int curDieEffMakeNum;
	public void CreateDieEffect(Vector2 pos) {
		if (CGameData.Instance.m_bIsLowMode) {
			return;
		}
		m_DieEffList[curDieEffMakeNum].Create (pos);
		curDieEffMakeNum++;
		if (curDieEffMakeNum >= m_DieEffList.Count) {
			curDieEffMakeNum = 0;
		}
	}
	

	//---------------------보석들
	public void RemoveGem(CGemS gem) {
		// Add runs even if Remove finds nothing, so calling this for a gem that is not in play
		// adds one more open entry for it; the same holds for the three methods below.
		m_CloseGemList.Remove(gem);
		m_OpenGemList.Add(gem);
	}
	
	public void RemoveArtiGem(CGemS gem) {
		m_CloseArtiGemList.Remove(gem);
		m_OpenArtiGemList.Add(gem);
	}
	
	public void RemovePotion(CPotions potion) {
		m_ClosePotionList.Remove(potion);
		m_OpenPotionList.Add(potion);
	}
	
	public void RemoveCoin(CCoinAndPositions coin) {
		m_CloseCoinList.Remove(coin);
		m_OpenCoinList.Add(coin);
	}

	/// <summary>
	/// Only pickups in play are checked; sx and ex are passed through as the visible x range.
	/// </summary>
	public void CheckInCameraAndAnimationPlayOrStop(float sx, float ex) {
		for (int i = 0; i < m_CloseArtiGemList.Count; i++) {
			m_CloseArtiGemList[i].CheckInCameraAndAnimationPlayOrStop (sx, ex);
		}
		for (int i = 0; i < m_CloseGemList.Count; i++) {
			m_CloseGemList[i].CheckInCameraAndAnimationPlayOrStop (sx, ex);
		}
		for (int i = 0; i < m_ClosePotionList.Count; i++) {
			m_ClosePotionList[i].CheckInCameraAndAnimationPlayOrStop (sx, ex);
		}
		for (int i = 0; i < m_CloseCoinList.Count; i++) {
			m_CloseCoinList[i].CheckInCameraAndAnimationPlayOrStop (sx, ex);
		}
	}
	/// <summary>
	/// Splits money into its decimal digits, most significant first: 305 gives [3, 0, 5] and 0
	/// gives [0]. For a negative value the '-' character reaches Convert.ToInt32, which throws a
	/// FormatException.
	/// </summary>
	public List<int> GetCoinUnit(int money) {
		List<int> pList = new List<int>();
		for(int i = 0; i < money.ToString().Length; i++) { 
			string digit = "" + money.ToString()[i];
			pList.Add(System.Convert.ToInt32(digit));
		}
		return pList;
	}
	/// <summary>
	/// Each gem is worth 1, and the speed sign alternates: even i uses +speed and odd i uses
	/// -speed, so gems spread both ways. When the pool runs out the rest of amount is dropped
	/// without notice.
	/// </summary>
	public void CreateGem(Vector2 pos, int amount, int speed , CHero hero) {
		for (int i = 0; i < amount; i++) {
			if (m_OpenGemList.Count > 0) {
				CGemS one = m_OpenGemList[0];
				m_OpenGemList.Remove(one);
				m_CloseGemList.Add(one);
				if (i%2 == 0) {
					one.Create(pos, 1, speed, 0 , hero);
				}
				else {
					one.Create(pos, 1, -speed, 0 , hero);
				}
			}
		}
	}
	
	/// <summary>
	/// Same as CreateGem, but it draws from the artifact gem pool.
	/// </summary>
	public void CreateArtiGem(Vector2 pos, int amount, int speed , CHero hero) {
		for (int i = 0; i < amount; i++) {
			if (m_OpenArtiGemList.Count > 0) {
				CGemS one = m_OpenArtiGemList[0];
				m_OpenArtiGemList.Remove(one);
				m_CloseArtiGemList.Add(one);
				if (i%2 == 0) {
					one.Create(pos, 1, speed, 0 , hero);
				}
				else {
					one.Create(pos, 1, -speed, 0 , hero);
				}
			}
		}
	}
	

	/// <summary>
	/// Creates one coin of the given value. unitPos is the digit position of that value, 0 for
	/// ones.
	/// </summary>
	void CreateCoinOne(Vector2 pos, int money, int speed, int unitPos , CHero hero) {
		if (m_OpenCoinList.Count > 0) {
			CCoinAndPositions one = m_OpenCoinList[0];
			m_OpenCoinList.Remove(one);
			m_CloseCoinList.Add(one);
			one.Create(pos, money, speed, unitPos , hero);
		}
		else {//코인의 숫자가 꽉 차있을 때 무조겐 자석의 효과를 받는다고 체크한다.
			
			// The coin is not created here, so its value is not spawned.
			CStaticValues.m_CoinManager.SetCloseCoinToHero();
		}
	}
	/// <summary>
	/// Outside low mode, each nonzero digit becomes its own coin. For 305 there are three digits
	/// and unitNum starts at 100. i = 0 spawns a 300 coin with unitPos 2 and a speed drawn from 0.8
	/// to 1.2 times speed. The 0 digit is skipped, but unitNum still drops to 10. i = 2 spawns a 5
	/// coin with unitPos 0 and a speed from 0.8 to 1.0 times speed. The cast to int drops the
	/// fraction.
	/// </summary>
	public void CreateCoin(Vector2 pos, int money, int speed , CHero hero) {
		if (CGameData.Instance.m_bIsLowMode) {
			
			// Low mode spawns a single coin holding the whole amount.
			CreateCoinOne(pos, money, speed, 0, hero);
			return;
		}

		List<int> pList = GetCoinUnit(money);
		int unitNum = 1;
		// unitNum becomes 10 to the power (digit count - 1), the place value of the first digit.
		for (int i = 0; i < pList.Count -1; i++) {
			unitNum *= 10;
		}
		int cnter = 0;
		for (int i = 0; i < pList.Count; i++) {
			if (pList[i] != 0) {
				// The upper bound drops by 0.1 times speed for each digit, so it equals the lower
				// bound at i = 4.
				int coinSpeed = (int)Random.Range(speed*0.8f, speed*(1.2f - i*0.1f));
				CreateCoinOne(pos, unitNum*pList[i], coinSpeed, pList.Count -1 - i , hero);
				cnter++;
			}
			unitNum /= 10;
		}
	}
	
	/// <summary>
	/// If no potion is free, nothing is created.
	/// </summary>
	public void CreatePotion(Vector2 pos, int speed, CPotions.ePotionType type , CHero hero) {
		if (m_OpenPotionList.Count > 0) {
			CPotions one = m_OpenPotionList[0];
			m_OpenPotionList.Remove(one);
			m_ClosePotionList.Add(one);
			one.Create(pos, speed, type , hero);
		}
	}

	/// <summary>
	/// Replaces the open and close lists with new list objects, then resets every pooled pickup and
	/// lists it as open, so nothing is in play afterwards. Effects are stopped but keep their ring
	/// indexes.
	/// </summary>
	public void Reset() {
		m_OpenCoinList = new List<CCoinAndPositions>();
		m_OpenPotionList = new List<CPotions>();
		m_OpenGemList = new List<CGemS>();
		m_OpenArtiGemList = new List<CGemS>();
		m_CloseCoinList = new List<CCoinAndPositions>();
		m_ClosePotionList = new List<CPotions>();
		m_CloseGemList = new List<CGemS>();
		m_CloseArtiGemList = new List<CGemS>();

		for (int i = 0; i < m_GemList.Count; i++) {
			m_GemList[i].Reset();
			m_OpenGemList.Add(m_GemList[i]);
		}

		for (int i = 0; i < m_ArtiGemList.Count; i++) {
			m_ArtiGemList[i].Reset();
			m_OpenArtiGemList.Add(m_ArtiGemList[i]);
		}
		
		// Assumes Init filled m_CoinList with exactly MaxCoinCnt entries; the potion loop below
		// assumes the same for MaxPotionCnt.
		for (int i = 0; i < MaxCoinCnt; i++) {
			m_CoinList[i].Reset();
			m_OpenCoinList.Add(m_CoinList[i]);
		}
		for (int i = 0; i < MaxPotionCnt; i++) {
			m_PotionList[i].Reset();
			m_OpenPotionList.Add(m_PotionList[i]);
		}
		for (int i = 0; i < MaxDustCnt; i++) {
			m_DustList[i].Stop();
		}
		for (int i = 0; i < MaxDamageEffectCnt; i++) {
			m_DamageEffectList[i].Stop();
			m_CriDamageEffectList[i].Stop();
		}
		for (int i = 0; i < MaxDieEffCnt; i++) {
			m_DieEffList[i].Stop();
		}
	}
}
