/*
 * Confirmation popup for quitting the app or returning to chapter selection. It is found lazily by
 * the object name "QuitPopup" and kept across scene loads. Show records the mode, localizes the
 * labels, shows CAdmobManager, moves the popup into view and plays its scale tween forward; Hide
 * plays the tween back and hides the ad. HideEndCallback parks the popup off-screen only once it
 * has shrunk.
 */
using UnityEngine;

public class CQuitPopup : MonoBehaviour {

    public enum eType
    {
        END,
        GOTITLE,
    }

    public GameObject m_ExitLabelObj;
    public GameObject m_OkLabelObj;
    public GameObject m_CancelLabelObj;
    public GameObject m_BackObj;
    public GameObject m_TweenObj;

    eType m_Type;


    static CQuitPopup m_Instance;

    public static CQuitPopup Instance
    {
        get
        {
			if(m_Instance == null)
			{
            	// GameObject.Find only returns active objects; if none is named QuitPopup, the
            	// GetComponent call throws.
            	m_Instance = GameObject.Find("QuitPopup").GetComponent<CQuitPopup>();
			}
            return m_Instance;
        }
    }

	void Start ()
	{
        DontDestroyOnLoad(this.transform.gameObject);

		UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);
		float scaleValue = (float)pRoot.activeHeight / (float)Screen.height;
		m_BackObj.GetComponent<UI2DSprite>().width = 2000;
		m_BackObj.GetComponent<UI2DSprite>().height = 5000;
		m_BackObj.GetComponent<BoxCollider>().size = new Vector3(2000, 5000, 0);
	}

	void Update ()
	{
	}

    public void Show(eType type)
    {
        m_Type = type;
		if(CGameData.Instance.m_bIsKorean)
		{
			m_OkLabelObj.GetComponent<UILabel>().text = "확인";
			m_CancelLabelObj.GetComponent<UILabel>().text = "취소";
			if(type == eType.END)
				m_ExitLabelObj.GetComponent<UILabel>().text = "종료하시겠습니까?";
			else
				m_ExitLabelObj.GetComponent<UILabel>().text = "챕터선택으로 가시겠습니까?";
		}
		else
		{
			m_OkLabelObj.GetComponent<UILabel>().text = "OK";
			m_CancelLabelObj.GetComponent<UILabel>().text = "CANCEL";
			if(type == eType.END)
				m_ExitLabelObj.GetComponent<UILabel>().text = "Are you sure you want to quit?";
			else
				m_ExitLabelObj.GetComponent<UILabel>().text = "Would you like to go to the chapter selection?";
		}
		CAdmobManager.Instance.Show();
        int yPos = -296;
        transform.localPosition = new Vector3(0, yPos);
        m_TweenObj.GetComponent<TweenScale>().PlayForward();

    }

    public void HideEndCallback()
    {
        // Only a popup scaled below 0.8, as after Hide's reverse tween, is parked; at full scale
        // it stays in view.
        if (m_TweenObj.transform.localScale.x < 0.8f)
        {
            transform.localPosition = new Vector3(-10000, transform.localPosition.y);
        }
    }
    public void Hide()
    {
        m_TweenObj.GetComponent<TweenScale>().PlayReverse();
		CAdmobManager.Instance.Hide();
    }
	public void OnCancel()
    {
        Hide();
    }
	public void OnOK()
    {
        if (m_Type == eType.END)
        {
            Application.Quit();
        }
        else
        {
            // Clearing the flag before loading the title scene makes its CBackgroundMain open
            // world selection and its fade overlay park off-screen. The data is saved before the
            // scene changes.
            CBackgroundMain.m_bIsCallFromStart = false;
            Hide();
			CGameData.Instance.Save();
            Application.LoadLevel("title_1");
        }

    }
}
