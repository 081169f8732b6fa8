/*
 * Base for the per-slot equipment pages: it lists the hero's gear for m_Type as scrollable
 * CEquipItemManager rows and keeps the count label in step. Init rebuilds every row; rows call
 * back into RemoveItem after a sale and into Init after an equip. SetLanguage and CheckEnoughtCash
 * are hooks that do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class CEquipPageBase : MonoBehaviour
{
    /// <summary>
    /// Selects which of CHeroInfo's gear lists this page displays.
    /// </summary>
    public CHeroInfo.eGears m_Type = CHeroInfo.eGears.HELMET;

    public GameObject m_CntLabelObj;
    public GameObject m_ScrollView;
    public GameObject m_Prefab;
    public Transform m_GridObj;

    public GameObject m_LeftAnchorObj;
    /// <summary>
    /// Rows in display order, matching their grid positions.
    /// </summary>
    protected List<CEquipItemManager> m_ItemList = new List<CEquipItemManager>();

    public void InitItemCnt(int cnt)
    {
        m_CntLabelObj.GetComponent<UILabel>().text = cnt.ToString() + "/" + CHeroInfo.m_InvenMaxCnt;
    }

    /// <summary>
    /// Later rows move up by 150 to close the gap, and removing the top row scrolls back to the
    /// list's start.
    /// </summary>
    public virtual void RemoveItem(CEquipItemManager item)
    {
        int cnt = m_ItemList.Count;

        bool isRemoved = false;

        bool isTop = false;

        for(int i = 0 ; i < cnt ; ++i)
        {
            if(m_ItemList[i] == item)
            {
                if (i == 0)
                    isTop = true;
                DestroyImmediate(item.gameObject);
                isRemoved = true;
            }
            else if(isRemoved)
            {
                m_ItemList[i].transform.localPosition = new Vector3(m_ItemList[i ].transform.localPosition.x, m_ItemList[i].transform.localPosition.y + 150);
            }
        }

        if (isTop)
            SpringPanel.Begin(m_ScrollView, new Vector3(0, 412), 8);

        m_ItemList.Remove(item);

        InitItemCnt(m_ItemList.Count);
    }

    public virtual void SetLanguage()
    {}

    public virtual void Init()
    {
        int childCnt = m_GridObj.childCount;

        // DestroyImmediate removes child 0 at once, so the loop empties the grid.
        for (int i = childCnt; i-- > 0; )
        {
            DestroyImmediate(m_GridObj.GetChild(0).gameObject);
        }

        int cnt = CHeroInfo.Instance.m_GearsList[(int)m_Type].Count;

        SpringPanel.Begin(m_ScrollView, new Vector3(0, 412), 8);
        m_ItemList.Clear();

        for (int i = 0 ; i < cnt ; ++i)
        {
            GameObject newObj = Instantiate(m_Prefab);
            newObj.transform.SetParent(m_GridObj);
            newObj.transform.localScale = Vector2.one;
            // Row i sits at y = -150 * i, so the fourth row is at -450.
            newObj.transform.localPosition = new Vector3(0, -i * 150);
            newObj.name = m_Prefab.name + "_" + i;

            CEquipItemManager item = newObj.GetComponent<CEquipItemManager>();
            item.SetData(CHeroInfo.Instance.m_GearsList[(int)m_Type][i], this);

            m_ItemList.Add(item);

            newObj.GetComponent<UIDragScrollView>().scrollView = m_ScrollView.GetComponent<UIScrollView>();
        }


        m_CntLabelObj.GetComponent<UILabel>().text = cnt.ToString() + "/" + CHeroInfo.m_InvenMaxCnt;

        CheckEnoughtCash();
        SetLanguage();
    }

    public virtual void CheckEnoughtCash()
    {

    }

    /// <summary>
    /// Refreshes the page-level cash state, then each row's upgrade button.
    /// </summary>
    public void CheckEnoughtMoneyForUpgrade()
    {
        CheckEnoughtCash();

        for (int i = 0 ; i < m_ItemList.Count ; ++i)
        {
            m_ItemList[i].CheckEnoughtMoneyForUpgrade();
        }
    }

    public void UpdateItem()
    {
        for (int i = 0 ; i < m_ItemList.Count ; ++i)
        {
            m_ItemList[i].UpdateItem();
        }
    }
}
