/*
 * Base for the UI pages: Visible(true) runs the page's Init before activating its GameObject, and
 * Visible(false) runs Hide before deactivating it; subclasses override Init, Hide and SetLanguage.
 */
using UnityEngine;

public class CBasePage : MonoBehaviour 
{
	public enum ePageType
	{
		SKILL,
		EQUIP,
		ARTIFACT,
		SHOP,
		HOME
	}

	public CBasePage()
	{
		
	}

	// Use this for initialization
	public virtual void Init () 
	{	
	}
	
	void Start () 
	{
	     
	}

	void Update () 
	{
	}

	public virtual void Hide()
	{
	}

	// 화면이 보이게 하기전에 Init이 처리되어야 한다.
	public virtual void Visible(bool bIsVisible)
	{
		if (bIsVisible)
		{
			Init();
		}
		else
		{
			Hide();
		}

		gameObject.SetActive(bIsVisible);
	}

	public virtual void SetLanguage()
	{
		
	}
}
