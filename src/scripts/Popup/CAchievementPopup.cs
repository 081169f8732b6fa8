/*
 * Popup that lists achievements. On Show, each entry in Items is paired with the entry at the same
 * index in CAchievementManager's m_ClearInfoList, and the title is set in the chosen language.
 */
using UnityEngine;

public class CAchievementPopup : CPopupBase {
    public GameObject[] Items;
    public GameObject m_TitleLabelObj;

    public override void Show()
    {
        base.Show();
        
        for (int i = 0; i < Items.Length; ++i)
        {
            // Items and m_ClearInfoList are matched by index, so the list needs at least
            // Items.Length entries; i also picks the row's icon.
            Items[i].GetComponent<CAchievementItem>().Init(i, CAchievementManager.Instance.m_ClearInfoList[i].AchievementInfo);
        }

        if (CGameData.Instance.m_bIsKorean == true)
            m_TitleLabelObj.GetComponent<UILabel>().text = "도전과제";
        else
            m_TitleLabelObj.GetComponent<UILabel>().text = "Achievements";
    }

    public void OnCancelClick()
    {
        Hide();
    }

    public void OnGoogleBtnClick()
    {
        CGoogleManager.Instance.ShowAchievementsUI();
    }

    public override bool HideByEscKey()
    {
        return true;
    }
}
