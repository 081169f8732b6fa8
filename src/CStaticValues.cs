/*
 * Holds global references to the hero and the scene's shared managers and pages, so other classes
 * reach them without lookups; each stays null until some code assigns it.
 */
using UnityEngine;

public class CStaticValues
{
    public static CHero m_Hero;
    
    public static CSoundPlayer m_SoundPlayer;
    public static CJoysitckSetting m_JoyStick;
    public static CCamManager m_CameraManager;
    public static CCoinManager m_CoinManager;
    public static CMapManager m_MapManager;

    /// <summary>
    /// Five page slots are allocated, all null until filled.
    /// </summary>
    public static CEquipPageBase[] m_EquipPage = new CEquipPageBase[5];
    public static CPopupManager m_PopManager;
    public static CTitleMapNameManager m_TitleMapNameManager;
    public static CGetItemPopup m_GetItemPopup;

    public static CEffectManager m_EffectManager;
    public static CSkillPage m_SkillPage;

    public static CFadeOutManager m_FadeInAndOutManager;

    public static CArtiPage m_ArtiPage;

    public static CUIPage m_UIPage;

    public static CResurrectionPage m_ResurrectionPage;

    public static UILabel m_SuperPotionCount;

    public static CShopPage m_ShopPage;
}
