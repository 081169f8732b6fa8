/*
 * Sets up the title scene. It fits the background camera to the screen aspect, builds the title
 * map and music for the current theme, dresses the hero in saved costumes, and localizes labels,
 * logo sprites and the SNS panel. The static m_bIsCallFromStart picks the entry path. CQuitPopup
 * clears it before reloading this scene, so the team logo tween is skipped in favour of world
 * selection, and the fade overlay parks itself off-screen. InitCamera sets CConstValues.CamWidth
 * before CFadeOutManager.Init reads it.
 */
using UnityEngine;
using System.Collections.Generic;


public class CBackgroundMain : MonoBehaviour
{
    public GameObject m_SnsManager;
    public GameObject m_VerLabel;
    public GameObject m_BackCamera;
    public GameObject m_MapFactory;
    public GameObject m_MapManager;
    public GameObject m_FadeOutObj;
    public GameObject m_TeamLogoObj;
    public GameObject m_WorldSelectObj;
    public GameObject m_SoundManager;
    public GameObject m_HeroObj;
	public GameObject m_CampLabelObj;
	public GameObject m_AdventureLabelObj;
	CAniClipManager m_Anim;
	public GameObject[] m_CiImgs = new GameObject[2];

    public static bool m_bIsCallFromStart = true;

	void InitCamera ()
	{
		Camera cam = m_BackCamera.GetComponent<Camera> ();
		
		// The viewport x offset is scaled by 1.5 / aspect; on a 16:9 screen (aspect about 1.78) an
		// offset of 0.1 becomes about 0.084.
		float ox = cam.rect.x;
		float bWidth = 1.5f;
		float aspect = (float)Screen.width / (float)Screen.height;
		float nratio = bWidth / aspect;
		cam.rect = new Rect (ox * nratio, cam.rect.y, cam.rect.width, cam.rect.height);
		
		CConstValues.CamWidth = CConstValues.ScreenH * aspect;
		// Centres the camera at CamWidth / 2, so a view CamWidth wide spans x = 0 to CamWidth.
		m_BackCamera.transform.localPosition = new Vector3 (CConstValues.CamWidth / 2.0f, 0);
        m_MapManager.GetComponent<CTitleMapManager>().Init();
        m_FadeOutObj.GetComponent<CFadeOutManager>().Init(false);
	}

    void Start()
    {
		m_VerLabel.GetComponent<UILabel> ().text = "ver " + CConstValues.VER;
        InitCamera();
        m_MapFactory.GetComponent<CMapFactory>().CreateTitleMap(CGameData.Instance.Theme, 5000, m_MapManager);
        if (!m_bIsCallFromStart)
            m_WorldSelectObj.SetActive(true);
        else
            m_TeamLogoObj.GetComponent<TweenAlpha>().enabled = true;
        m_SoundManager.GetComponent<CSoundPlayer>().Init();
        m_SoundManager.GetComponent<CSoundPlayer>().PlayBGM(CGameData.Instance.Theme);
        m_Anim = m_HeroObj.GetComponent<CAniClipManager>();
        List<int> lstCos = CHeroInfo.Instance.GetHeroCostume();
        for (int i=0; i < lstCos.Count; ++i)
            SetCostume(i, lstCos[i]);
		if(CGameData.Instance.m_bIsKorean)
		{
			m_CampLabelObj.GetComponent<UILabel>().text = "캠프";
			m_AdventureLabelObj.GetComponent<UILabel>().text = "모험하기";
		}
		else
		{
			m_CampLabelObj.GetComponent<UILabel>().text = "CAMP";
			m_AdventureLabelObj.GetComponent<UILabel>().text = "ATTACK";
		}

		// Only English replaces the two CI sprites; Korean keeps the sprites set in the scene.
		if(!CGameData.Instance.m_bIsKorean)
		{
			for(int i = 0 ; i < 2 ; i++)
			{
				m_CiImgs[i].GetComponent<UISprite>().spriteName = "lancerattack_eng";
			}
		}

		m_SnsManager.SetActive(CGameData.Instance.m_bIsKorean);
    }

    public void OnCafeClicked()
    {
        Application.OpenURL("http://cafe.community.example/game");
    }
    public void OnTalkClicked()
    {
        Application.OpenURL("https://chat.community.example/game");
    }
    public void SetCostume(int parts, int costume)
    {
        // Maps the part index to the animator slot: part 0 to 3, 1 to 1, 2 to 0, 3 to 2; any other
        // part index throws.
        int[] sortList = { 3, 1, 0, 2 };
		if(parts == 1 && !CGameData.Instance.m_bisShowHelmet)
		{
			costume = 0;
		}
        m_Anim.SetCostume(sortList[parts], costume);
    }

	// Update is called once per frame
	void Update ()
	{
		
	}
}
