/*
 * Result popup after a failed run: Show writes localized captions, then the chapter and theme name
 * and the gold, gem and count values passed in. It also builds a copy of the killing enemy under
 * m_MobParent, and Hide destroys that copy, so each Show and Hide pair creates and removes one.
 * The buttons either autosave through CGoogleManager and load the title or menu scene, or hide the
 * popup and rebuild the in-game map to continue.
 */
using UnityEngine;

public class CFailPopup : CPopupBase
{

    public GameObject m_GainGoldObj;
    public GameObject m_GainGemObj;
    public GameObject m_KillMobLabelObj;
    public GameObject m_MurderMobLabelObj;
    public GameObject m_ChapterObj;
    public GameObject m_CampObj;

    public GameObject m_MapNameObj;
    public GameObject m_GoldObj;
    public GameObject m_GemObj;
    public GameObject m_MobObj;
    public GameObject m_MobParent;
    public GameObject m_MapManager;
    public GameObject m_KillMobObj;

    public override bool HideByEscKey()
    {
        // The escape key acts like the camp button: it autosaves and loads the MenuMode scene
        // before returning true.
        OnGoToCampBtnClick();
        return true;
    }

    public override void Show(int gold,int gem,int killmobCnt,CEnemy KillMob)
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            m_GainGoldObj.GetComponent<UILabel>().text = "획득한 골드";
            m_GainGemObj.GetComponent<UILabel>().text = "획득한 보석";
            // In RUNMODE the third counter is captioned as rune stones instead of kills.
            // killmobCnt is displayed in either case.
            if (CMapManager.m_Type != CMapManager.eMode.RUNMODE)
            {
                m_KillMobLabelObj.GetComponent<UILabel>().text = "처치한 몬스터";
            }
            else
            { 
                m_KillMobLabelObj.GetComponent<UILabel>().text = "획득한 룬스톤";          
            }
            m_MurderMobLabelObj.GetComponent<UILabel>().text = "날 죽인 몬스터";
            m_ChapterObj.GetComponent<UILabel>().text = "챕터선택";
            m_CampObj.GetComponent<UILabel>().text = "캠프";
        }
        else
        {
            m_GainGoldObj.GetComponent<UILabel>().text = "Obtained Gold";
            m_GainGemObj.GetComponent<UILabel>().text = "Obtained Gem";
            if (CMapManager.m_Type != CMapManager.eMode.RUNMODE)
            {
                 m_KillMobLabelObj.GetComponent<UILabel>().text = "Kill Monsters";
            }
            else
            {
                m_KillMobLabelObj.GetComponent<UILabel>().text = "Obtained Rune";
            }
            m_MurderMobLabelObj.GetComponent<UILabel>().text = "Hero Murderer";
            m_ChapterObj.GetComponent<UILabel>().text = "SELECT CHAPTER";
            m_CampObj.GetComponent<UILabel>().text = "CAMP";
        
        }
        base.Show();
        // Centres x and keeps the current y.
        transform.localPosition = new Vector2(0, transform.localPosition.y);
        m_MapNameObj.GetComponent<UILabel>().text = CStringFactory.GetChapterAndThemeName(CGameData.Instance.Theme, CGameData.Instance.m_CurPlayTheme,false);
        m_GemObj.GetComponent<UILabel>().text = gem.ToString();
        m_GoldObj.GetComponent<UILabel>().text = gold.ToString();
        m_MobObj.GetComponent<UILabel>().text = killmobCnt.ToString();

        // The created object is stored in m_KillMobObj so Hide can destroy it.
        m_KillMobObj = CMapFactory.CreateMobForFailPopup(KillMob, m_MobParent.transform);
        m_KillMobObj.transform.localPosition = Vector2.one;
        m_KillMobObj.transform.localScale = Vector2.one;
    }

    public override void Hide()
    {
        base.Hide();
        // DestroyImmediate removes the enemy copy at once, right after base.Hide.
        DestroyImmediate(m_KillMobObj);
        m_KillMobObj = null;
    }

    public void OnWorldSelectBtnClick()
    {
        // Clears m_bIsCallFromStart and autosaves before leaving for the title_1 scene.
        CBackgroundMain.m_bIsCallFromStart = false;
        CGoogleManager.Instance.AutoSave();
        Application.LoadLevel("title_1");
    }
    public void OnGoToCampBtnClick()
    {
        CGoogleManager.Instance.AutoSave();
        Application.LoadLevel("MenuMode");
    }

    /// <summary>
    /// Continues in the same scene with the same map call that CCloudPopup uses after a cloud load.
    /// </summary>
    public void OnContinueBtnClick()
    {
        Hide();
        m_MapManager.GetComponent<CMapManager>().CreateInGameMap(CGameData.Instance.Theme, -100,CObjBase.eDirection.RIGHT, true, false);
    }
    void Start()
    {
    }
    void Update()
    {
    }

}
