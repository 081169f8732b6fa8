/*
 * Minimap singleton that maps world x positions onto a fixed 580-unit strip. It places the hero
 * marker, an optional ghost clone marker, torch markers, and either a tent or a boss icon. Init
 * must run first, because it computes the scale m_Per from the map length. Pos and ClonPos then
 * multiply by that scale and clamp the result to the strip. Ghost-mode handling depends on
 * CStaticValues.m_MapManager.bIsGhostMode.
 */
using UnityEngine;

public class CMiniMapManager : MonoBehaviour 
{
	private static CMiniMapManager m_Instance;
	public static CMiniMapManager Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = GameObject.Find("MiniMapManager").GetComponent<CMiniMapManager >();
			}

			return m_Instance;
		}
	}

	public GameObject m_TentObj;
	public GameObject m_BossObj;
	public GameObject m_HeroObj;
	public GameObject m_CloneObj;
	public GameObject[] m_TorchObjs;
	public bool SetActive
	{
		set{ gameObject.SetActive(value);}
	}

	Vector2 m_HeroPos;
	Vector2 m_ClonePos;

	/// <summary>
	/// Width of the minimap strip in local units. Every marker x is clamped to the range 0 to this
	/// value.
	/// </summary>
	int m_Length = 580;
	/// <summary>
	/// Minimap units per map unit. It stays 0 until Init, which would place every marker at x 0.
	/// </summary>
	float m_Per;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void ClonPos(float x)
	{
		// With a map length of 2900, m_Per is 0.2, so an x of 1450 maps to 290. Negative x maps to
		// 0, and x past the map end maps to 580.
		m_ClonePos.x = x * m_Per;
		
		if(m_ClonePos.x < 0){
			m_ClonePos.x = 0;
		}
		
		if(m_ClonePos.x > m_Length){
			m_ClonePos.x = m_Length;
		}
		
		m_CloneObj.transform.localPosition = m_ClonePos;
	}

	public void Pos(float x)
	{
		m_HeroPos.x = x * m_Per;

		if(m_HeroPos.x < 0){
			m_HeroPos.x = 0;
		}

		if(m_HeroPos.x > m_Length){
			m_HeroPos.x = m_Length;
		}
	
		m_HeroObj.transform.localPosition = m_HeroPos;
	}

	public void Init(int length, System.Collections.Generic.List<int> TorchList, bool bIsBossMap)
	{
		// Starting from the current transform position keeps the marker's existing y. Only x is
		// reset to the left edge.
		m_HeroPos = m_HeroObj.transform.localPosition;
		if(CStaticValues.m_MapManager.bIsGhostMode == true)
		{
			m_ClonePos = m_CloneObj.transform.localPosition;
		}

		// A length of 0 makes this division infinite.
		m_Per = (float)m_Length / (float)length;
		m_HeroPos.x = 0;

		if(CStaticValues.m_MapManager.bIsGhostMode == true)
		{
			m_ClonePos.x = 0;
			m_CloneObj.transform.localPosition = m_ClonePos;
		}

		m_HeroObj.transform.localPosition = m_HeroPos;

		if(CStaticValues.m_MapManager.bIsGhostMode == true)
		{
			// Init only shows the clone in ghost mode and never hides it here.
			m_CloneObj.SetActive(true);
		}

		if(bIsBossMap)
		{
			m_TentObj.SetActive(false);
			m_BossObj.SetActive(true);
		}
		else
		{
			m_TentObj.SetActive(true);
			m_BossObj.SetActive(false);
		}

		// Torch objects beyond the list length are hidden, and list entries beyond the torch
		// object count are ignored.
		for(int i = 0; i < m_TorchObjs.Length;i ++)
		{
			if(i >=  TorchList.Count)
			{
				m_TorchObjs[i].SetActive(false);
				continue;
			}

			m_TorchObjs[i].SetActive(true);
			// Torch x values use the same scale as the hero, but are not clamped.
			m_TorchObjs[i].transform.localPosition = new Vector3(TorchList[i] * m_Per, 0);
		}
	}
}
