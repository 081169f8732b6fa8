/*
 * Runs the artifact crafting page: it lists the hero's artifacts as scrollable rows, prices the
 * next craft in rune gems and charges that price after a confirmation popup. Init rebuilds the
 * grid from CHeroInfo's artifact list and can place a slot-extension row above the artifact rows.
 * OnAritfactCraftBtnClick opens the confirm popup, and OnCreateCallback receives its answer,
 * creates the artifact, appends its row, deducts firLevelPrice and saves. Remove takes a row out
 * and shifts the rows below it up. The price, count label and button state all derive from the
 * artifact list count, so each path that changes that list refreshes them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class CArtiPage : CBasePage
{
    public GameObject m_CraftPriceLabel;

    public GameObject m_CraftBtn;
    public GameObject m_CoinStr;

    public GameObject m_ScrollView;
    public Transform m_GridObj;
    public GameObject m_PrefabObj;

    public GameObject m_CntLabelObj;
    
    public GameObject m_ExtendItemObj;
    /// <summary>
    /// Component of the slot-extension row; null when Init created none, which CheckHaveEnoughMoney
    /// tests before using it.
    /// </summary>
    CArtiExtendItem m_ExtendItem;

    public GameObject m_CraftTitleObj;
    public GameObject m_CraftExplainObj;
    /// <summary>
    /// Cost of the next craft: 4 plus 2 per owned artifact, capped at 50. It is recomputed wherever
    /// the artifact count can have changed.
    /// </summary>
    int firLevelPrice = 2;

    /// <summary>
    /// Row components in display order, matching their top-to-bottom grid positions; Remove relies
    /// on this order to shift the rows below a removed one.
    /// </summary>
    List<CArtiFactItemManager> m_Items = new List<CArtiFactItemManager>();

    /// <summary>
    /// Enables the craft button only when firLevelPrice is affordable and the artifact list is
    /// below capacity, then lets each row refresh its own affordability.
    /// </summary>
    public void CheckHaveEnoughMoney()
    {
        // Example: with 10 artifacts the price is 4 + 20 = 24; from 23 artifacts on it reaches the
        // cap of 50.
        firLevelPrice = 4 + 2 * CHeroInfo.Instance.m_ArtiList.Count;
        if (firLevelPrice >= 50)
            firLevelPrice = 50;

        // Capacity is the base maximum plus the slots bought through rune extension; at or above
        // it crafting is blocked even with enough gems.
        if(firLevelPrice > CGameData.Instance.ArtiGem || CHeroInfo.Instance.m_ArtiList.Count >= CHeroInfo.m_ArtiMaxCnt + CGameData.Instance.RuneExtendCnt)
        {
            m_CraftBtn.GetComponent<UIButton>().enabled = false;
            m_CraftBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
            m_CoinStr.GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            m_CraftBtn.GetComponent<UIButton>().enabled = true;
            m_CraftBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            m_CoinStr.GetComponent<UILabel>().color = new Color(75 / 255.0f, 200 / 255.0f, 65 / 255.0f);
        }

        // The extension row is offered only while the player holds at least 100 rune gems.
        if(m_ExtendItem != null)
            m_ExtendItem.Visible(CGameData.Instance.ArtiGem >= 100);

        for(int i = 0 ; i < m_Items.Count ; ++i)
        {
            m_Items[i].CheckHaveEnoughMoney();
        }
    }

    /// <summary>
    /// Takes a row out of the page; every row after it moves up by one row height so no gap stays
    /// in the grid.
    /// </summary>
    public void Remove(CArtiFactItemManager item)
    {
        int cnt = m_Items.Count;

        bool isRemoved = false;

        bool isTop = false;

        // The removed item stays in m_Items during this loop, so the indices stay stable; it is
        // dropped only after the loop.
        for (int i = 0 ; i < cnt ; ++i)
        {
            if (m_Items[i] == item)
            {
                DestroyImmediate(item.gameObject);
                isRemoved = true;
                // Removing the first row scrolls the panel back to its top position.
                if (i == 0)
                    isTop = true;
            }
            else if (isRemoved)
            {
                // Rows sit 150 units apart, so moving each following row up by 150 closes the gap.
                m_Items[i].transform.localPosition = new Vector3(m_Items[i].transform.localPosition.x, m_Items[i].transform.localPosition.y + 150);
            }
        }

        if (isTop)
            SpringPanel.Begin(m_ScrollView, new Vector3(0, 386), 8);

        m_Items.Remove(item);
        // Hero stats, button state, count label and price are then refreshed from CHeroInfo's
        // artifact list.
        CHeroInfo.Instance.SetHeroStatus();
        CheckHaveEnoughMoney();

        m_CntLabelObj.GetComponent<UILabel>().text = CHeroInfo.Instance.m_ArtiList.Count.ToString() + "/" + (CHeroInfo.m_ArtiMaxCnt + CGameData.Instance.RuneExtendCnt);

        firLevelPrice = 4 + 2 * CHeroInfo.Instance.m_ArtiList.Count;
        if (firLevelPrice >= 50)
            firLevelPrice = 50;
        m_CraftPriceLabel.GetComponent<UILabel>().text = firLevelPrice.ToString();
    }

    public override void SetLanguage()
    {
        if(CGameData.Instance.m_bIsKorean)
        {
            m_CraftTitleObj.GetComponent<UILabel>().text = "새 유물 제작";
            m_CraftExplainObj.GetComponent<UILabel>().text = "룬스톤을 사용하여 강력한 새 유물을 제작할 수 있습니다.";
        }
        else
        {
            m_CraftTitleObj.GetComponent<UILabel>().text = "New Artifacts Craft";
            m_CraftExplainObj.GetComponent<UILabel>().text = "You can create a powerful new artefacts using RuneStone.";
        }
    }

    /// <summary>
    /// Rebuilds the page from CHeroInfo's artifact list; m_Items and m_ExtendItem are cleared first
    /// because they refer to rows about to be destroyed.
    /// </summary>
    public override void Init()
    {
        SetLanguage();
        m_Items.Clear();
        m_ExtendItem = null;
        firLevelPrice = 4 + 2 * CHeroInfo.Instance.m_ArtiList.Count;
        if (firLevelPrice >= 50)
            firLevelPrice = 50;
        m_CraftPriceLabel.GetComponent<UILabel>().text = firLevelPrice.ToString();

        int childCnt = m_GridObj.childCount;

        // Destroys child 0 once per child; DestroyImmediate removes it at once, so the next child
        // becomes index 0.
        for (int i = childCnt; i-- > 0; )
        {
            DestroyImmediate(m_GridObj.GetChild(0).gameObject);
        }

        int offset = 0;

        // While the rune slot extension level is below its maximum, an extension row goes at the
        // top and the artifact rows are pushed down by 112.
        if(CGameData.Instance.m_RuneSlotExtendLevel < CArtiExtendItem.artiExtendCnt)
        {
            GameObject newObj = Instantiate(m_ExtendItemObj);
            newObj.transform.SetParent(m_GridObj);
            newObj.transform.localScale = Vector2.one;
            newObj.transform.localPosition = new Vector3(30, 0);
            newObj.name = m_PrefabObj.name + "_extend" ;
            newObj.GetComponent<UIDragScrollView>().scrollView = m_ScrollView.GetComponent<UIScrollView>();

            m_ExtendItem = newObj.GetComponent<CArtiExtendItem>();
            m_ExtendItem.Init();
            offset = -112;
        }

        for (int i = 0 ; i < CHeroInfo.Instance.m_ArtiList.Count ; ++i)
        {
            GameObject newObj = Instantiate(m_PrefabObj);
            newObj.transform.SetParent(m_GridObj);
            newObj.transform.localScale = Vector2.one;
            // Row i sits at y = -150 * i + offset; with the extension row present, the third row
            // (i = 2) is at -412.
            newObj.transform.localPosition = new Vector3(30, -i * 150 + offset);
            newObj.name = m_PrefabObj.name + "_" + i;
            newObj.GetComponent<UIDragScrollView>().scrollView = m_ScrollView.GetComponent<UIScrollView>();

            CArtiFactItemManager item = newObj.GetComponent<CArtiFactItemManager>();
            item.SetData(CHeroInfo.Instance.m_ArtiList[i]);

            m_Items.Add(item);
        }

        CHeroInfo.Instance.SetHeroStatus();
        CheckHaveEnoughMoney();

        m_CntLabelObj.GetComponent<UILabel>().text = CHeroInfo.Instance.m_ArtiList.Count.ToString() + "/" + (CHeroInfo.m_ArtiMaxCnt + CGameData.Instance.RuneExtendCnt);

        // Resets the scroll position to the top of the list.
        SpringPanel.Begin(m_ScrollView, new Vector3(0, 386), 8);
    }

    /// <summary>
    /// Receives the answer of the craft confirmation popup; false does nothing.
    /// </summary>
    public void OnCreateCallback(bool result)
    {
        if (result)
        {
            CArtifactBase pInfo = CHeroInfo.Instance.CreateArtiFact();

            // A null result means no artifact was created: a popup reports that the player already
            // holds many, and nothing is charged.
            if(pInfo == null)
            {
                if (CGameData.Instance.m_bIsKorean)
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "이미 많은 유물을 갖고 있습니다",
                       null);
                else
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "We already have a lot of Artifacts",
                       null);
                return;
            }

            #region POPUP

            int offset = 0;

            // Uses the same offset rule as Init so the new row lines up under the existing ones.
            if (CGameData.Instance.m_RuneSlotExtendLevel < CArtiExtendItem.artiExtendCnt)
            {
                offset = -112;
            }
            GameObject newObj = Instantiate(m_PrefabObj);
            newObj.transform.SetParent(m_GridObj);
            newObj.transform.localScale = Vector2.one;
            // The row takes the slot of the last entry in the artifact list, one row height below
            // the previous last row.
            newObj.transform.localPosition = new Vector3(30, -(CHeroInfo.Instance.m_ArtiList.Count - 1) * 150 + offset);
            newObj.name = m_PrefabObj.name + "_" + (CHeroInfo.Instance.m_ArtiList.Count - 1);
            newObj.GetComponent<UIDragScrollView>().scrollView = m_ScrollView.GetComponent<UIScrollView>();

            CArtiFactItemManager item = newObj.GetComponent<CArtiFactItemManager>();
            item.SetData(pInfo);
            m_Items.Add(item);
            #endregion

            // Charges the price computed before this craft. It must run before firLevelPrice is
            // recomputed below, because that value already counts the new artifact.
            CGameData.Instance.MinusArtiGem = firLevelPrice;

            m_CntLabelObj.GetComponent<UILabel>().text = CHeroInfo.Instance.m_ArtiList.Count.ToString() + "/" + (CHeroInfo.m_ArtiMaxCnt + CGameData.Instance.RuneExtendCnt);

            firLevelPrice = 4 + 2 * CHeroInfo.Instance.m_ArtiList.Count;
            if (firLevelPrice >= 50)
                firLevelPrice = 50;
            m_CraftPriceLabel.GetComponent<UILabel>().text = firLevelPrice.ToString();

            if (CGameData.Instance.m_bIsKorean)
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, item.Name + "\n\r유물을 생성하였습니다.",
                   null);
            else
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, item.Name + "\n\rIt created the artifact.",
                   null);
            // Progress is saved after the gems are deducted; the craft counter and the achievement
            // check follow.
            CGameData.Instance.Save();

            CGameData.Instance.m_CraftAritface++;

            CGameData.Instance.CalAchievement();

            // Reports the crafted artifact's name as an analytics event.
            CGoogleAnalyticsManager.Instance.SendEvent("유물뽑기", item.Name);
        }
    }

    public void OnAritfactCraftBtnClick()
    {
        // When gems fall short, only the button state is refreshed and no popup appears.
        if(CGameData.Instance.ArtiGem < firLevelPrice)
        {
            CheckHaveEnoughMoney();
            return;
        }

        // The confirmation text includes the current price, and OnCreateCallback receives the
        // player's answer.
        if (CGameData.Instance.m_bIsKorean)
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "룬스톤" + firLevelPrice + "개를 이용하여\n\r유물을 제작하시겠습니까?",
                OnCreateCallback);
        else
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Are you sure you want to produce artifacts using runestone " + firLevelPrice + "?",
                OnCreateCallback);
            
    }
}
