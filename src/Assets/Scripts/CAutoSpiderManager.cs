using UnityEngine;

// Shows how many spiders are still caught by themselves (CGameData.m_AutoSpiderKillCnt) after the count or the language changes.
public class CAutoSpiderManager : MonoBehaviour
{
	public static CAutoSpiderManager Instance;

	public GameObject m_CountLabelObj;

	void Awake()
	{
		Instance = this;
	}

	// -1: without end; 0: none, the label is hidden.
	public void Invalidate()
	{
		int cnt = CGameData.Instance.m_AutoSpiderKillCnt;
		m_CountLabelObj.SetActive(cnt != 0);
		if (CGameData.Instance.m_bIsKorean)
			m_CountLabelObj.GetComponent<UILabel>().text = cnt < 0 ? "무한 자동거미잡기" : "자동거미잡기 " + cnt + "회";
		else
			m_CountLabelObj.GetComponent<UILabel>().text = cnt < 0 ? "Infinity Auto-catching spider" : "Auto Spider catching " + cnt + "Times";
	}
}
