/*
 * Base for popups: Show resets the position to the origin, plays the TweenScale forward and
 * notifies the popup manager, while Hide plays the tween in reverse and notifies the manager. The
 * other Show overloads do nothing unless a subclass overrides them.
 */
using UnityEngine;

public class CPopupBase : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}

	public virtual void Hide()
	{
		GetComponent<TweenScale>().PlayReverse();
        CStaticValues.m_PopManager.Hide();			
	}

	/// <summary>
	/// Once the scale is below 0.8, moves the popup to x = -10000 while keeping y; the subclass
	/// click guards treat that negative x as hidden.
	/// </summary>
	public void HideEndCallback()
	{
		if(transform.localScale.x < 0.8f)
		{
			transform.localPosition = new Vector3(-10000, transform.localPosition.y);
		}
		else
		{			
			if(CStaticValues.m_FadeInAndOutManager.bIsVisible)
			{
			}			
		}
	}

	public virtual void Show()
	{
		transform.localPosition = Vector2.zero;
		GetComponent<TweenScale>().PlayForward();
		CStaticValues.m_PopManager.Show();
	}

	public virtual void Show(int idx){}
    public virtual bool HideByEscKey() { return false; }
    public virtual void Show(string str){}
	public virtual void Show(bool bIsNormal){}
	public virtual void Show(int gold, int gem, int killmobCnt, CEnemy KillMob){}
	public virtual void Show(int gold, int gem, int killmobCnt){}
	public virtual void Show(CNormalPopup.eType type, string text, System.Action<bool> callback = null, float time = 0) {}
}
