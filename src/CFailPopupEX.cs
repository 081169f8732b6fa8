/*
 * Fail popup variant whose captions describe what will be abandoned. Its Show does not call
 * CFailPopup.Show and ignores its arguments, and instead displays the player's current Cash, Money
 * and ArtiGem from CGameData. It adds a replay button that loads the GhostMode scene.
 */
using UnityEngine;

public class CFailPopupEX : CFailPopup
{
    void Start()
    {
    }

    void Update()
    {
    }

    public override void Show(int gold, int gem, int killmobCnt, CEnemy KillMob)
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            m_GainGoldObj.GetComponent<UILabel>().text = "버려질 골드";
            m_GainGemObj.GetComponent<UILabel>().text = "버려질 보석";
            m_KillMobLabelObj.GetComponent<UILabel>().text = "버려질 룬스톤";
            m_MurderMobLabelObj.GetComponent<UILabel>().text = "다시하기";
            m_ChapterObj.GetComponent<UILabel>().text = "챕터선택";
            m_CampObj.GetComponent<UILabel>().text = "캠프";
        }
        else
        {
            m_GainGoldObj.GetComponent<UILabel>().text = "Be Abandoned Gold";
            m_GainGemObj.GetComponent<UILabel>().text = "Be Abandoned Gem";
            m_KillMobLabelObj.GetComponent<UILabel>().text = "Be Abandoned Rune";
            m_MurderMobLabelObj.GetComponent<UILabel>().text = "Replay";
            m_ChapterObj.GetComponent<UILabel>().text = "Chapter Select";
            m_CampObj.GetComponent<UILabel>().text = "Camp";
        
        }
        // Shows itself directly: it centres the popup, plays the TweenScale forward and calls the
        // popup manager's Show. No enemy copy is created by this Show.
        transform.localPosition = Vector2.zero;
        GetComponent<TweenScale>().PlayForward();
        CStaticValues.m_PopManager.Show();

        transform.localPosition = new Vector2(0, transform.localPosition.y);
        m_MapNameObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme, false);
        m_GemObj.GetComponent<UILabel>().text = CGameData.Instance.Cash.ToString();
        m_GoldObj.GetComponent<UILabel>().text = CGameData.Instance.Money.ToString();
        m_MobObj.GetComponent<UILabel>().text = CGameData.Instance.ArtiGem.ToString();
    }

    public void OnRePlayBtnClick()
    {
        Application.LoadLevel("GhostMode");
    }
}
