/*
 * Places this marker at the position of an NGUI coin widget and reports its combined position. It
 * does this by summing the local offsets of several transforms.
 */
using UnityEngine;

public class CCoinUIAndhor : MonoBehaviour 
{
	public GameObject m_NGUICoinObj;
	public GameObject m_Parent;
	public GameObject m_Camera;

	Vector2 m_PosValue;
	//아래 위치를 변경애더라도 m_Parent의 로컬 좌표의 변경을 추적할 수 있도록 만듬
	public Vector2 Pos
	{
		get
		{
			// Pos is recomputed on every read by adding three local positions (parent, self and
			// camera).
			m_PosValue.x = m_Parent.transform.localPosition.x + this.transform.localPosition.x + m_Camera.transform.localPosition.x;
			m_PosValue.y = m_Parent.transform.localPosition.y + this.transform.localPosition.y + m_Camera.transform.localPosition.y;

			return m_PosValue;
		}
	}

	void Start () 
	{
		// The coin widget's local position is relative to its own parent, so that parent's offset
		// is added to reach the same level as this transform.
		Vector2 v = m_NGUICoinObj.transform.localPosition;
		Vector2 parentPos = m_NGUICoinObj.transform.parent.transform.localPosition;
		
		v.x += parentPos.x;
		v.y += parentPos.y;

		this.transform.localPosition = v;
	}
	
	void Update () 
	{
	
	}
}
