/*
 * Sizes and places the joystick panel from the screen's aspect ratio, and shows or hides it by
 * moving it. While the panel counts as visible, Update ticks the CJoystickEvent each frame. Init
 * must run first, because it caches that component and calls Show.
 */
using UnityEngine;

public class CJoysitckSetting : MonoBehaviour {

	public GameObject m_JoyStick;

	CJoystickEvent m_Controler;

	float m_StartPosY;

	bool m_bIsVisible;

	public bool bIsStickVisible{
		get{return m_JoyStick.GetComponent<CJoystickEvent>().Visible;}
	}
	public bool bIsVisible{
		get{return m_bIsVisible;}
	}
	public void Init(){
		m_Controler = m_JoyStick.GetComponent<CJoystickEvent>();

		float height = (Screen.height * CConstValues.CamWidth) / Screen.width;
		int startPos = 200;
		int blank = 80;
		// Example: if height is 1280, length is 640 - 200 - 80 = 360 and m_StartPosY is -(200 +
		// 180) = -380, centring the panel below the start offset.
		int length = (int)(height /2) - startPos - blank;

		GetComponent<RectTransform> ().sizeDelta = new Vector2 (CConstValues.CamWidth, length);
		m_StartPosY = -(startPos + length / 2);

		this.Show ();

		m_JoyStick.GetComponent<RectTransform> ().sizeDelta = new Vector2 (CConstValues.CamWidth, length);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// m_bIsVisible starts false, so nothing ticks until Init calls Show and sets m_Controler.
		if (this.bIsVisible) {
			m_Controler.Tick ();
		}
	}

	public void Reset(){
		m_JoyStick.GetComponent<CJoystickEvent>().Reset();
	}

	public void Show(){
		m_bIsVisible = true;
		transform.GetComponent<RectTransform> ().localPosition = new Vector3(0, m_StartPosY);
	}

	public void Hide(){
		m_bIsVisible = false;
		// Hiding moves the panel far off to the left while keeping its Y position, and it also
		// stops Update from ticking.
		transform.GetComponent<RectTransform> ().localPosition = new Vector3(-10000, m_StartPosY);
	}
}
