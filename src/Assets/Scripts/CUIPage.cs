/*
 * Keeps one of several pages visible, driven by the top toggle callbacks. m_SelectedIdx records
 * the page shown so a repeated selection is skipped, and Invalidate clears it to force the current
 * page to be shown again.
 */
using UnityEngine;

public class CUIPage : MonoBehaviour
{
    public GameObject[] m_Pages;
    public GameObject[] m_TopBnts;
    /// <summary>
    /// -1 matches no page, so the first Show always runs.
    /// </summary>
    private int m_SelectedIdx = -1;

    public void Show(int idx)
    {
        if (idx == m_SelectedIdx)
        {
            return;
        }
        m_SelectedIdx = idx;
        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].GetComponent<CBasePage>().Visible(i == idx);
        }        
    }

    public void Reset()
    {
        m_SelectedIdx = 0;
        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].GetComponent<CBasePage>().Visible(i == 0);
            // m_TopBnts is indexed by the page count, so it needs at least as many entries as
            // m_Pages.
            m_TopBnts[i].GetComponent<UIToggle>().value = i == 0;
        }
    }

    public void Invalidate()
    {
        int idx = m_SelectedIdx;
        m_SelectedIdx = -1;
        Show(idx);
    }

	// Use this for initialization
	void Start ()
    {
        Show(0);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    #region 콜백 함수들
    /// <summary>
    /// The toggle callbacks map to page indices 0 to 5 in this order.
    /// </summary>
    public void OnSkillChecked()
    {
        Show(0);
    }
    public void OnEquipChecked()
    {
        Show(1);
    }
    public void OnArtifactChecked()
    {
        Show(2);
    }

    public void OnShopChecked()
    {
        Show(3);
    }

    public void OnHomeChecked()
    {
        Show(4);
    }
    public void OnSpecialChecked()
    {
        Show(5);
    }
    #endregion
}
