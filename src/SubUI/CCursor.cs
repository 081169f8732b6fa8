/*
 * Shows a looping animated cursor for ten seconds at a fixed spot, then hides it. Hiding moves it
 * far off-screen.
 */
using UnityEngine;

public class CCursor : MonoBehaviour 
{
	public CAniClipManager m_Anim;
	private CTimer m_Timer = new CTimer();

	void Start ()
	{
		m_Anim = GetComponent<CAniClipManager>();
		m_Anim.Init();
		m_Anim.SetLayer("UI");

		// The cursor starts hidden.
		Hide();
	}

	public void Hide()
	{
		transform.localPosition = new Vector3(-10000, 0);
		m_Anim.Stop();
	}

	public void Show()
	{
		// Update hides the cursor once this timer reports that it has expired.
		m_Timer.Start(10.0f);

		transform.localPosition = new Vector3(0, -300);
		m_Anim.Play(0, CAniClipManager.RepeatType.REPEAT_FOREAVER, null);
	}

	public void Update ()
	{
		// The cursor stays visible until checkTimer returns true.
		if(m_Timer.checkTimer() == false)
		{
			return;
		}

		Hide();
		m_Timer.Stop();
	}
}
