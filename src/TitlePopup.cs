/*
 * Shows one message popup that is reused everywhere; it is found lazily through the object named
 * "NormalPopup". Show fills the text, shows the ad banner, moves the popup on screen and plays its
 * scale tween forward. Hide plays the tween in reverse, and HideEndCallback moves the popup off
 * screen once the scale is below 0.8.
 */
using UnityEngine;
using LitJson;

public class CTitlePopup : MonoBehaviour
{
	public GameObject m_OkStr;
	public GameObject m_MainStr;

	private static CTitlePopup m_Instance;
	
	public GameObject m_TweenObj;
	
	public GameObject m_BackObj;

	public static CTitlePopup Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = GameObject.Find("NormalPopup").GetComponent<CTitlePopup>();
			}
			return m_Instance;
		}
	}
	void Start ()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		// Converts screen pixels into UIRoot units: activeHeight 720 on a 1080-pixel screen gives
		// 0.667, so a 1920-wide screen becomes a 1280-wide backdrop, and its collider is given the
		// same size.
		float ratio = (float)root.activeHeight / Screen.height;
		int width = (int)Mathf.Ceil (Screen.width * ratio);
		int height = (int)Mathf.Ceil (Screen.height * ratio);
		m_BackObj.GetComponent<UI2DSprite>().width = width;
		m_BackObj.GetComponent<UI2DSprite>().height = height;
		m_BackObj.GetComponent<BoxCollider>().size = new Vector3(width, height);
	}
	void Update ()
	{
	}
	
	public void Show(string str)
	{
		m_MainStr.GetComponent<UILabel>().text = str;
		if(CGameData.Instance.m_bIsKorean)
		{
			m_OkStr.GetComponent<UILabel>().text = "확인";
		}
		else
		{
			m_OkStr.GetComponent<UILabel>().text = "OK";
		}
		
		int y = -296;
		CAdmobManager.Instance.Show();
		transform.localPosition = new Vector3(0, y);
		m_TweenObj.GetComponent<TweenScale>().PlayForward();
	}
	public void HideEndCallback()
	{
		if(m_TweenObj.transform.localScale.x < 0.8f)
			transform.localPosition = new Vector3(-10000, transform.localPosition.y);
	}
	public void Hide()
	{
		m_TweenObj.GetComponent<TweenScale>().PlayReverse();
		CAdmobManager.Instance.Hide();
	}
	public void OnOK()
	{
		Hide();
	}
}
