/*
 * A popup that offers one random treasure for watching an ad. Show localizes the texts, recenters
 * the popup, rolls one of four treasure kinds, shows the matching image and stores the kind and
 * amount in m_Treasure and m_Cnt. OnAdvertisingBtn hides the popup and plays the ad, and
 * OnCommercialCallback then applies the stored reward or, for ITEM, rolls an item grade before
 * showing a result popup. That result popup's callback, SuperPotionCallback, also spawns a power
 * potion beside the hero outside menu mode, while every failure popup closes through
 * OnFailCallback.
 */
using UnityEngine;

public class CkingsTreasurePopup : CPopupBase
{
    /// <summary>
    /// Values 0 to 3 match the index rolled in Show and the index into m_Images.
    /// </summary>
    public enum eTreasure : int
    {
        GOLD=0,
        CASH,
        RUNE,
        ITEM
    }
    public GameObject m_TitleLabel;
    public GameObject m_CancelObj;
    public GameObject m_ViewAdsObj;
    public GameObject m_Label;
    /// <summary>
    /// Show indexes the first four entries, so the array needs at least four images.
    /// </summary>
    public GameObject[] m_Images;

    eTreasure m_Treasure;
    /// <summary>
    /// Amount for GOLD, CASH and RUNE; Show leaves it unchanged for ITEM, whose reward path never
    /// reads it.
    /// </summary>
    int m_Cnt;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
    void Update()
    {
	}

    public override bool HideByEscKey()
    {
        return true;
    }

    public void OnCommercialCallback(bool bIsVisible)
    {
        if (bIsVisible)
        {
            // Filled by whichever of the four branches matches m_Treasure.
            string szText = string.Empty;
            if (m_Treasure == eTreasure.GOLD)
            {
                szText = m_Cnt.ToString() + "골드를 획득 하였습니다";
                if (CGameData.Instance.m_bIsKorean == false)
                {
                    szText = "Gold has acquired " + m_Cnt;
                }
                CGameData.Instance.PlusMoney = m_Cnt;
            }
            else if (m_Treasure == eTreasure.CASH)
            {
                szText = "보석 " + m_Cnt.ToString() + "개를 획득 하였습니다";
                if (CGameData.Instance.m_bIsKorean == false)
                {
                    szText = "Gem has acquired " + m_Cnt;
                }
                CGameData.Instance.PlusCash = m_Cnt;
            }
            else if (m_Treasure == eTreasure.RUNE)
            {
                szText = "룬스톤 " + m_Cnt.ToString() + "개를 획득 하였습니다";
                if (CGameData.Instance.m_bIsKorean == false)
                {
                    szText = "RuneStone has acquired " + m_Cnt;
                }
                CGameData.Instance.PlusArtiGem = m_Cnt;
            }
            else if (m_Treasure == eTreasure.ITEM)
            {                
                // The unique chance starts at 1 and grows by m_Lucky percent of itself, capped at
                // 20, while itemRandom spans 0 to 100 inclusive.
                float fLuck = 1.0f;
                fLuck += fLuck * CHeroInfo.Instance.m_Lucky / 100.0f;
                if (fLuck > 20.0f)
                    fLuck = 20.0f;

                int itemRandom = UnityEngine.Random.Range(0, 101);
                // The item is unique when the roll is below fLuck, rare when it is below twice
                // fLuck, and otherwise falls through; with m_Lucky 100, fLuck is 2, so rolls 0-1
                // give unique and rolls 2-3 give rare.
                if(itemRandom < fLuck)
                {
                    // The gear slot is a random 0 to 3 cast to CHeroInfo.eGears, and the item
                    // level follows CGameData.MobLevel.
                    CCSVDataLoader.ItemData item = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.UNIQUE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel);

                    szText = "[35C4ff]" + item.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                    if (CGameData.Instance.m_bIsKorean == false)
                    {
                        szText = "[35C4ff]" + item.name + "\n\r[ffffff]Acquired the item";
                    }
                }
                else if (itemRandom < fLuck * 2)
                {
                    CCSVDataLoader.ItemData item = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel);

                    szText = "[90ff00]" + item.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                    if (
						CGameData.Instance.m_bIsKorean == false)
                    {
                        szText = "[90ff00]" + item.name + "\n\r[ffffff]Acquired the item";
                    }
                }
                else
                {
                    CCSVDataLoader.ItemData item;
                    // Above mob level 60 the fallback gets a second chance of 10 plus m_Lucky
                    // percent of 10, capped at 30, compared with the same roll; with m_Lucky 100
                    // that is 20, so rolls 4 to 19 give a rare item at MobLevel minus 60 and the
                    // rest give a normal one.
                    if (CGameData.Instance.MobLevel > 60)
                    {
                        fLuck = 10.0f + 10.0f * CHeroInfo.Instance.m_Lucky / 100.0f;
                        if (fLuck > 30.0f)
                            fLuck = 30.0f;

                        if (itemRandom < fLuck)
                        {
                            item = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.RARE, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel - 60);
                        }
                        else
                        {
                            item = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel);
                        }
                    }
                    else
                    {
                        item = CDataManager.Instance.GetItem(CCSVDataLoader.eItemGrade.NORMAL, (CHeroInfo.eGears)UnityEngine.Random.Range(0, 4), CGameData.Instance.MobLevel);
                    }

                    szText = "[ffffff]" + item.name + "\n\r[ffffff]아이템을 획득 하였습니다";
                    if (CGameData.Instance.m_bIsKorean == false)
                    {
                        szText = "[ffffff]" + item.name + "\n\r[ffffff]Acquired the item";
                    }
                }
            }

            // Runs for every successful reward kind before the result popup appears.
            CStaticValues.m_MapManager.CheckLastMobKill(CStaticValues.m_Hero);
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, szText, SuperPotionCallback);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "실패 하였습니다.", OnFailCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Failed.", OnFailCallback);
        }
    }

    public void SuperPotionCallback(bool result)
    {
        // Hides the treasure popup whatever the result, then spawns a POWER potion 300 units to
        // the right of the hero unless the map mode is MEUN.
        Hide();
        if (CMapManager.m_Type != CMapManager.eMode.MEUN)
        {
            Vector2 pos = new Vector2(CStaticValues.m_Hero.CurPos.x + 300, CStaticValues.m_Hero.CurPos.y);

            CStaticValues.m_CoinManager.CreatePotion(pos, 0, CPotions.ePotionType.POWER, CStaticValues.m_Hero);
        }

    }

    public void OnFailCallback(bool result)
    {
        Hide();
    }
    public void OnAdvertisingBtn()
    {
        // The popup is hidden before the ad check, so on the no-ad path it is already gone when
        // the failure popup shows, and OnFailCallback then hides it again.
        Hide();
        if (CCommercialManager.Instance.bIsReady())
        {
            CCommercialManager.Instance.Show(OnCommercialCallback);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "광고가 다 소진 되었거나\n\r네트워크가 불안정합니다.\n\r다음에 다시 시도 하세요.", OnFailCallback);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "spant all advertisement or network is not good. try to again.", OnFailCallback);
        }
    }

    public override void Show()
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            m_TitleLabel.GetComponent<UILabel>().text = "왕의 보물";
            m_CancelObj.GetComponent<UILabel>().text = "취소";
            m_ViewAdsObj.GetComponent<UILabel>().text = "광고보기";
        }
        else
        {
            m_TitleLabel.GetComponent<UILabel>().text = "Treasures of King";
            m_CancelObj.GetComponent<UILabel>().text = "Cancel";
            m_ViewAdsObj.GetComponent<UILabel>().text = "View Ads";
        }
        base.Show();
        transform.localPosition = new Vector3(0, transform.localPosition.y);       //한글 영어로 바뀌면서 센터 자꾸 어긋나서....
        // Range(0, 4) excludes 4 and so gives 0 to 3, one value per eTreasure member.
        int random = UnityEngine.Random.Range(0, 4);
        // Activates only the image at the rolled index and deactivates the other three.
        for (int i = 0; i < 4; ++i)
        {
            m_Images[i].SetActive(i == random);
        }
        m_Treasure=(eTreasure)random;
        if ( random== 0)
        {
            // Range(50, 100) yields 50 to 99; for example, 1 opened theme, a roll of 80 and
            // m_GoldEfficiency 150 give 2*80*150/100 = 240 gold, with any fraction truncated by
            // the int cast.
            m_Cnt = (int)((CGameData.Instance.m_OpendThemeCnt + 1) * UnityEngine.Random.Range(50, 100) *CHeroInfo.Instance.m_GoldEfficiency / 100.0f);

           if(CGameData.Instance.m_bIsKorean)
                m_Label.GetComponent<UILabel>().text = "짧은 비디오를 보시면 " + m_Cnt + "골드를\n\r획득하실 수 있어요!!\n\r승리의 기운도 함께 드려요.";
           else
                m_Label.GetComponent<UILabel>().text = "You can get  " + m_Cnt+"gold you see a short video!!\n\rAlso it gives the aura of victory.";
        }
        else if (random == 1)
        {

            // Gem count from 1 to 5, since the upper bound is exclusive.
            m_Cnt = UnityEngine.Random.Range(1,6);
            if (CGameData.Instance.m_bIsKorean)
                m_Label.GetComponent<UILabel>().text = "짧은 비디오를 보시면 보석" + m_Cnt + "개를\n\r획득하실 수 있어요!!\n\r승리의 기운도 함께 드려요.";
            else
                m_Label.GetComponent<UILabel>().text = "You can get  " + m_Cnt + "Gem you see a short video!!\n\rAlso it gives the aura of victory.";
        }
        else if (random == 2)
        {
            // Rune stone count from 2 to 4.
            m_Cnt = UnityEngine.Random.Range(2, 5);
            if (CGameData.Instance.m_bIsKorean)
                m_Label.GetComponent<UILabel>().text = "짧은 비디오를 보시면 룬스톤" + m_Cnt + "개를\n\r획득하실 수 있어요!!\n\r승리의 기운도 함께 드려요.";
            else
                m_Label.GetComponent<UILabel>().text = "You can get  " + m_Cnt + "RuneStone you see a short video!!\n\rAlso it gives the aura of victory.";
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
                m_Label.GetComponent<UILabel>().text = "짧은 비디오를 보시면 장비아이템 1개를\n\r획득하실 수 있어요!!\n\r승리의 기운도 함께 드려요.";
            else
                m_Label.GetComponent<UILabel>().text = "You can get  1 Equipment you see a short video!!\n\rAlso it gives the aura of victory.";
        }
       
    }

} 
