/*
 * Popup announcing a newly gained gear piece. It shows the matching icon, a caption in Korean or
 * English, and the item name colored by grade. Show moves the popup on-screen, creates a
 * background effect and starts a three-second timer. Update calls Hide when the timer expires,
 * which moves the popup off-screen and hides the effect. The icon array is indexed by the numeric
 * value of CHeroInfo.eGears.
 */
using UnityEngine;

public class CGetItemPopup : MonoBehaviour 
{
	public GameObject m_NameObj;
	public GameObject m_GainObj;
	public GameObject[] m_IconObj;

	UILabel m_Name;
	UILabel m_GainLabel;
	UISprite[] m_Icon;

	CTimer m_Timer = new CTimer();

	readonly float m_HideTime = 3.0f;

	void Start () 
	{
		m_Name = m_NameObj.GetComponent<UILabel>();
		m_GainLabel = m_GainObj.GetComponent<UILabel>();

		// m_Icon mirrors m_IconObj index for index.
		m_Icon = new UISprite[m_IconObj.Length];

		for(int i = 0; i < m_IconObj.Length; i ++)
		{
			m_Icon[i] = m_IconObj[i].GetComponent<UISprite>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Polled each frame, so the popup hides itself about m_HideTime seconds after the last
		// Show.
		if(m_Timer.checkTimer())
		{
			Hide();
			m_Timer.Stop();
		}
	
	}

	/// <summary>
	/// Activates only the icon whose index equals type. A type outside the array leaves every icon
	/// inactive.
	/// </summary>
	public void ShowIcon(int type)
	{
		for(int i = 0; i < m_IconObj.Length; i ++)
		{
			m_IconObj[i].SetActive(type == i);
		}
	}

	public void Show(CHeroInfo.eGears type, string name, int costume, int grade)
	{
		//아이템 획득전시에만 전설 카운트 계산
		if(CMapManager.m_Type != CMapManager.eMode.MEUN)
		{
			// The gained-gear counter increases only outside menu mode.
			CGameData.Instance.m_GainGearCnt++;
		}

		ShowIcon((int)type);
		switch(type)
		{
		case CHeroInfo.eGears.WEAPON:
			{
				if(CGameData.Instance.m_bIsKorean == true)
				{
					m_GainLabel.text ="무기획득!";
				}
				else
				{
					m_GainLabel.text = "Weapon acquisition!";
				}
				// The sprite name is the gear prefix plus the costume number, so costume 3 gives
				// "weapon_3".
				m_IconObj[(int)type].GetComponent<UISprite>().spriteName = "weapon_" + costume.ToString();
                break;
			}
		case CHeroInfo.eGears.AROMR:
			{
				if(CGameData.Instance.m_bIsKorean == true)
				{
					m_GainLabel.text = "갑옷획득!";
				}
				else
				{
					m_GainLabel.text = "Armor acquisition!";
				}
				m_IconObj[(int)type].GetComponent<UISprite>().spriteName = "armor_" + costume.ToString();
                break;
			}

		case CHeroInfo.eGears.HELMET:
			{
				if(CGameData.Instance.m_bIsKorean == true)
				{
					m_GainLabel.text = "투구획득!";
				}
				else
				{
					m_GainLabel.text = "Helm acquisition!";
				}
				m_IconObj[(int)type].GetComponent<UISprite>().spriteName = "helmet_" + costume.ToString();
                break;
			}

		case CHeroInfo.eGears.SHIELD:
			{
				if(CGameData.Instance.m_bIsKorean == true)
				{
					m_GainLabel.text = "방패획득!";
				}
				else
				{
					m_GainLabel.text = "Shield acquisition!";
				}
				m_IconObj[(int)type].GetComponent<UISprite>().spriteName = "shiled_" + costume.ToString();
                break;
			}

		}



		// grade indexes this three-entry table: 0 is white, 1 is yellow-green and 2 is light blue.
		// Any other grade throws IndexOutOfRangeException.
		Color[] color = {Color.white, new Color(144f/255f, 1, 0), new Color(53f/255f, 196f/255f, 1)};
		m_Name.color = color[grade];
		m_Name.text = name;
		// Only x changes to bring the popup on-screen. The current y is kept.
		this.transform.localPosition = new Vector3(0, this.transform.localPosition.y);
		// A repeated Show restarts the timer, so the popup stays up three seconds from the latest
		// item.
		m_Timer.Start(m_HideTime);
		CStaticValues.m_EffectManager.CreateGetItemBack(new Vector3(0,327));
	}

	public void Hide()
	{
		CStaticValues.m_EffectManager.HideGetItemBack();
		// Moves the popup to x -1000 so it is off-screen, keeping y.
		this.transform.localPosition = new Vector3(-1000, this.transform.localPosition.y);
	}

}
