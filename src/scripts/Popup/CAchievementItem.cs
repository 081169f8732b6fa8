/*
 * Shows one achievement row and lets the player claim its reward. Init stores the achievement
 * data, fills in the localized name, the icon, the reward amount and the gem-or-rune sprite, and
 * sets the claimed or unclaimed visuals. Visible turns the claim button on or off. OnOkClicked
 * reads the stored data, so Init must run first; it credits the reward to CGameData, marks the
 * claim, saves, and then shows the claimed state.
 */
using UnityEngine;

public class CAchievementItem : MonoBehaviour {
    public GameObject m_ClearLabelObj;
    public GameObject m_NoClearObjs;
    public GameObject m_BtnBackObj;
    public GameObject m_MoneyLabelObj;
    public GameObject m_BtnObj;
    public GameObject m_GemSprObj, m_RuneSprObj;
    public GameObject m_NameObj, m_IconObj;
    CAchievementManager.CAchievementInfo m_AchievementData;
    
    public void Init(int idx, CAchievementManager.CAchievementInfo data)
    {
        m_AchievementData = data;

        if (CGameData.Instance.m_bIsKorean == true)
            m_NameObj.GetComponent<UILabel>().text = data.KorName;
        else
            m_NameObj.GetComponent<UILabel>().text = data.EngName;

        // The sprite name comes from the row's position rather than from the data; idx 3 gives
        // "achievement_3".
        m_IconObj.GetComponent<UISprite>().spriteName = "achievement_"+idx;
        m_MoneyLabelObj.GetComponent<UILabel>().text = data.RewardCnt.ToString();

        if (data.RewardType == CAchievementManager.eRewardType.GEM)
        {
            m_GemSprObj.SetActive(true);
            m_RuneSprObj.SetActive(false);
        }
        else
        {
            m_GemSprObj.SetActive(false);
            m_RuneSprObj.SetActive(true);
        }

        // When the reward is not yet taken, m_NoClearObjs is left in whatever state it already
        // had.
        if (data.AchieveClearInfo.bIsTakedReward)
        {
            m_NoClearObjs.SetActive(false);
            m_ClearLabelObj.SetActive(true);
        }
        else
            m_ClearLabelObj.SetActive(false);

        // The button is enabled only for a cleared, unclaimed achievement: cleared true and taken
        // false gives true, and any other combination gives false.
        Visible(data.AchieveClearInfo.bIsTakedReward == false && data.AchieveClearInfo.bIsCleared);
    }

    public void Visible(bool bIsVisible)
    {
        // A row without a button skips everything here, including the back object.
        if (m_BtnObj != null)
        {
            m_BtnObj.GetComponent<UIButton>().enabled = bIsVisible;

            if (bIsVisible == false)
            {
                m_BtnBackObj.SetActive(false);
                m_BtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
            }
            else
            {
                m_BtnBackObj.SetActive(true);
                m_BtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            }
        }
    }

    public void OnOkClicked()
    {
        // This method does not test the flags itself; it is reached through the button that
        // Visible enables only for cleared, unclaimed rows.
        if (m_AchievementData.RewardType == CAchievementManager.eRewardType.GEM)
            CGameData.Instance.PlusCash = m_AchievementData.RewardCnt;
        else
            CGameData.Instance.PlusArtiGem = m_AchievementData.RewardCnt;

        // The flag is set before Save is called.
        m_AchievementData.AchieveClearInfo.bIsTakedReward = true;
        CGameData.Instance.m_bIsUseReward = true;
        CGameData.Instance.Save();

        
        Visible(false);

        m_NoClearObjs.SetActive(false);
        m_ClearLabelObj.SetActive(true);
    }
}
