/*
 * Lists the hero's pets as scrolled rows and lets the player hatch a new pet for 100 cash. Init
 * clears the grid, builds one row per pet in CHeroInfo's pet list, and then refreshes the count
 * label, the hatch button state and the text. A hatch goes from the button click to a confirm
 * popup to HatchCallback, which adds the pet, saves, and calls Init again so the list shows it.
 * RemoveItem deletes one row and moves the rows below it up to close the gap.
 */
using UnityEngine;

public class CPetPage : CEquipPageBase
{
    public GameObject m_HatchBtnObj;
    public GameObject m_CashLabelObj;

    public GameObject m_TitleLabel;
    public GameObject m_ExplainLabelObj;

    public override void SetLanguage()
    {
        if(CGameData.Instance.m_bIsKorean)
        {
            m_TitleLabel.GetComponent<UILabel>().text = "알 부화시키기";
            m_ExplainLabelObj.GetComponent<UILabel>().text = "알을 부화시켜 보세요.\n\r새로운 친구가 기다리고 있을꺼예요.";
        }
        else
        {
            m_TitleLabel.GetComponent<UILabel>().text = "To hatching eggs";
            m_ExplainLabelObj.GetComponent<UILabel>().text = "Try to hatch the eggs.\n\rNew friends will be waiting.";
        }
    }

    public override void CheckEnoughtCash()
    {
        // The button is disabled when cash is below 100 or the pet list is full. For example, 300
        // cash with 20 of 20 pets still disables it.
        if (100 > CGameData.Instance.Cash || CHeroInfo.Instance.m_PetList.Count >= CHeroInfo.m_InvenMaxCnt)
        {
            m_HatchBtnObj.GetComponent<UIButton>().enabled = false;
            m_HatchBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
            m_CashLabelObj.GetComponent<UILabel>().color = Color.red;
        }
        else
        {
            m_HatchBtnObj.GetComponent<UIButton>().enabled = true;
            m_HatchBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            m_CashLabelObj.GetComponent<UILabel>().color = new Color(75 / 255.0f, 200 / 255.0f, 65 / 255.0f);
        }
    }

    public void OnHatchBtnClick()
    {
        // Only cash is checked here, so a full list relies on the button already being disabled.
        if (CGameData.Instance.Cash < 100)
        {
            CheckEnoughtCash();
            return;
        }
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "보석 100개를 이용하여 알을 부화하시겠습니까?",
               HatchCallback);
        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "Using 100 Gem Do you want to hatch eggs?",
               HatchCallback);
        }
    }

    public void HatchCallback(bool result)
    {
        if (result)
        {
            CGameData.Instance.MinusCash = 100;

            // 100% 확률로 유니크 뽑기
            bool bIsGurant = CGameData.Instance.m_PetOpenCnt == 3;

            //펫정보 생성
            CPetInfo petInfo = CPetDataManager.Instance.CreatePet(bIsGurant);
            // The guarantee flag is true only when m_PetOpenCnt equals 3. The counter resets on a
            // UNIQUE pet and otherwise goes up by one, so three non-unique hatches in a row make
            // the fourth pass true.
            CHeroInfo.Instance.AddPet(petInfo, true);

            //알이 부화하는 횟수를 1 추가한다.
            if (petInfo.m_Grade == CCSVDataLoader.eItemGrade.UNIQUE)
                CGameData.Instance.m_PetOpenCnt = 0;
            else
                ++CGameData.Instance.m_PetOpenCnt;

            // Indexed by (int)m_Grade, so only grade values 0 to 2 have a color tag. Grade 0 gets
            // "[-]", which keeps the label's default color.
            string[] colors = { "[-]", "[90ff00]", "[35c4ff]" };
            string petNameStr ;

            petNameStr = colors[(int)petInfo.m_Grade] + CPetDataManager.Instance[petInfo.m_Idx].Name + "[-]" + "\n\r";

            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, petNameStr + "팻이 부화 되었습니다.",
                   null);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, petNameStr + "pet is hatched..",
                   null);
            }
            // Saves after cash, the pet list and the counter have all changed.
            CGameData.Instance.Save();

            CGoogleAnalyticsManager.Instance.SendEvent("펫부화", CPetDataManager.Instance[petInfo.m_Idx].Name);

            ++CGameData.Instance.m_HatPetCnt;

            CGameData.Instance.CalAchievement();

            Init();
        }
    }

    public void CreateOne(CPetInfo info, int idx)
    {
        GameObject newObj = Instantiate(m_Prefab);
        newObj.transform.SetParent(m_GridObj);
        newObj.transform.localScale = Vector2.one;
        // Rows are stacked 150 units apart, so idx 2 sits at y = -300.
        newObj.transform.localPosition = new Vector3(0, -idx * 150);
        newObj.name = m_Prefab.name + "_" + idx;


        CPetItem item = newObj.GetComponent<CPetItem>();
        item.m_Parent = this;
        item.SetData(info);
        
        m_ItemList.Add(item);

        newObj.GetComponent<UIDragScrollView>().scrollView = m_ScrollView.GetComponent<UIScrollView>();
    }

    public override void Init()
    {
        int childCnt = m_GridObj.childCount;

        // Runs childCnt times and always removes child 0. DestroyImmediate removes it at once, so
        // the next child becomes index 0.
        for (int i = childCnt; i-- > 0; )
        {
            DestroyImmediate(m_GridObj.GetChild(0).gameObject);
        }

        int cnt = CHeroInfo.Instance.m_PetList.Count;

        // Springs the scroll view back to its top position before the rows are rebuilt.
        SpringPanel.Begin(m_ScrollView, new Vector3(0, 292), 8);
        m_ItemList.Clear();

        for (int i = 0 ; i < cnt ; ++i)
        {
            CreateOne(CHeroInfo.Instance.m_PetList[i], i);
        }


        m_CntLabelObj.GetComponent<UILabel>().text = cnt.ToString() + "/" + CHeroInfo.m_InvenMaxCnt;

        CheckEnoughtCash();


        SetLanguage();
    }

    public override void RemoveItem(CEquipItemManager item)
    {
        int cnt = m_ItemList.Count;

        bool isRemoved = false;

        bool isTop = false;

        // The list is not changed until after this loop, so indices stay valid. Each row after the
        // match moves up 150 units; removing row 1 of 4 moves the rows at -300 and -450 to -150
        // and -300.
        for (int i = 0 ; i < cnt ; ++i)
        {
            if (m_ItemList[i] == item)
            {
                if (i == 0)
                    isTop = true;
                DestroyImmediate(item.gameObject);
                isRemoved = true;
            }
            else if (isRemoved)
            {
                m_ItemList[i].transform.localPosition = new Vector3(m_ItemList[i].transform.localPosition.x, m_ItemList[i].transform.localPosition.y + 150);
            }
        }

        // Resets the scroll position only when the first row was removed.
        if (isTop)
            SpringPanel.Begin(m_ScrollView, new Vector3(0, 292), 8);

        m_ItemList.Remove(item);

        InitItemCnt(m_ItemList.Count);

        CheckEnoughtCash();

    }
}
