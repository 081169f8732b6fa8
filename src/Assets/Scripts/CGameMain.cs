using UnityEngine;

public class CGameMain : MonoBehaviour {

    public GameObject m_Camera;             //카메라 메인 오브젝트(개체)
    public GameObject m_JoyStick;           //조이스틱(VirtualJoystick) 메인 오브젝트(개체)
    public GameObject m_HeroObj;            //플레이어 히어로 메인 오브젝트(개체)
    public static float m_CamMeGapWhenShowRight; //플레이어 이동 시 카메라와의 갭이 발생 시, 오른쪽 방향으로 갈 경우 히어로의 픽셀 간격
    public static float m_CamMeGapWhenShowLeft = 0; //플레이어 이동 시 카메라와의 갭이 발생 시, 왼쪽 방향으로 갈 경우 히어로의 픽셀 간격
    public GameObject m_CamManager;
    public GameObject m_CoinManager;        //코인 매니저 메인 오브젝트
    public GameObject m_MapManager;         //맵 매니저 메인 오브젝트
    public GameObject m_SoundManager;       //사운드(브금, 효과음) 매니저 메인 오브젝트
    public GameObject m_PopupManager;       //팝업 매니저 메인 오브젝트
    public GameObject m_MenuMobGenManager;  //메뉴 몹 생성 매니저 메인 오브젝트
    public GameObject m_TitleMapNameManager;//타이틀 맵 이름 매니저 메인 오브젝트
    public GameObject m_GetItemPopup;       //아이템 정보 보기 팝업(플레이어가 습득한 아이템의 기본 정보 및 해당 아이템 습득 개수)
    public GameObject m_EffectManager;      //스킬 효과 모음 오브젝트
    public GameObject m_FadeInAndOutManager;//페이드인(Fade in)/페이드아웃(Fade out) 연출 담당 오브젝트
    public GameObject m_BossHpBar;          //보스 Hp바 메인 오브젝트
    public GameObject m_ShopPage;           //상점 페이지 메인 오브젝트
    public GameObject m_SkillPage;          //스킬 페이지 메인 오브젝트
    public GameObject m_ArtiPage;           //유물 슬롯 페이지 메인 오브젝트
    public GameObject m_UiPage;             //메인 메뉴 하단 TAB 슬롯 페이지 메인 오브젝트
    public GameObject m_ResurrectionPage;   //부활 페이지 메인 오브젝트
    

    public GameObject[] m_EquipPage = new GameObject[5];//장비 페이지의 메인 오브젝트 배열

    private void Awake()
    {
        //--카메라의 창 표시 비율과 현재 윈도우 창 비율 조정
        Vector2 baseOffset = new Vector2(Screen.width / 2, Screen.height / 2);
        gameObject.transform.localPosition = baseOffset;

        Camera camEx = m_Camera.GetComponent<Camera>();
        {

            //카메라 렉트설정(viewrect) 조정
            float curX = camEx.rect.x;
            float curWidth = 1.5f;

            float nowWidth = (float)Screen.width / (float)Screen.height;
            float per = curWidth / nowWidth;

            camEx.rect = new Rect(curX * per, camEx.rect.y,
                camEx.rect.width, camEx.rect.height);

            CConstValues.CamWidth = CConstValues.ScreenH * nowWidth;

            m_Camera.transform.localPosition = new Vector3(
                     CConstValues.CamWidth / 2, 0);
        }

        CStaticValues.m_EffectManager = m_EffectManager.GetComponent<CEffectManager>();

        //카메라 폭의 0.35배, 0.65배를 각각 왼쪽, 오른쪽 간격으로 사용
        m_CamMeGapWhenShowLeft = CConstValues.CamWidth * 0.35f;
        m_CamMeGapWhenShowRight = CConstValues.CamWidth * 0.65f;
    }

	// Use this for initialization
	void Start () {

        Init();
	}

    public virtual void Init()
    {
        if (m_SkillPage != null)
        {
            CStaticValues.m_SkillPage = m_SkillPage.GetComponent<CSkillPage>();
        }

        if (m_ArtiPage != null)
        {
            CStaticValues.m_ArtiPage = m_ArtiPage.GetComponent<CArtiPage>();
        }

        if (m_UiPage != null)
        {
            CStaticValues.m_UIPage = m_UiPage.GetComponent<CUIPage>();
        }

        if (m_ShopPage != null)
        {
            CStaticValues.m_ShopPage = m_ShopPage.GetComponent<CShopPage>();
        }

        for (int n = 0; n < m_EquipPage.Length; n++)
        {
            if (m_EquipPage[n] != null)
            {
                CStaticValues.m_EquipPage[n] = m_EquipPage[n].GetComponent<CEquipPageBase>();
            }
        }

        CStaticValues.m_GetItemPopup = m_GetItemPopup.GetComponent<CGetItemPopup>();

        CMobData.Instance.Init();

        CStaticValues.m_SoundPlayer = m_SoundManager.GetComponent<CSoundPlayer>();
        CStaticValues.m_SoundPlayer.Init();

        CStaticValues.m_TitleMapNameManager = m_TitleMapNameManager.GetComponent<CTitleMapNameManager>();

        CStaticValues.m_CameraManager = m_CamManager.GetComponent<CCamManager>();
        CStaticValues.m_CameraManager.Init();

        if (m_BossHpBar != null)
        {
        }

        CStaticValues.m_JoyStick = m_JoyStick.GetComponent<CJoysitckSetting>();
        CStaticValues.m_JoyStick.Init();

        CStaticValues.m_Hero = m_HeroObj.GetComponent<CHero>();
        CStaticValues.m_Hero.Init();
        CHeroInfo.Instance.SetHeroStatus(false);

        CStaticValues.m_CoinManager = m_CoinManager.GetComponent<CCoinManager>();
        CStaticValues.m_CoinManager.Init();

        CStaticValues.m_FadeInAndOutManager = m_FadeInAndOutManager.GetComponent<CFadeOutManager>();
        CStaticValues.m_FadeInAndOutManager.Init(true);

        CStaticValues.m_PopManager = m_PopupManager.GetComponent<CPopupManager>();
        CStaticValues.m_PopManager.Init();

        CStaticValues.m_MapManager = m_MapManager.GetComponent<CMapManager>();
        CStaticValues.m_MapManager.Init();

        if (m_ResurrectionPage != null)
        {
            CStaticValues.m_ResurrectionPage = m_ResurrectionPage.GetComponent<CResurrectionPage>();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
