/*
 * Fits the clipping panel to the same area that CDragRect computes, then gives the grid that width
 * as its cell width.
 */
using UnityEngine;

public class CScrollView : MonoBehaviour
{
    public static int m_SpaceFromBot = 10;
    public GameObject m_Grid;
    public CBasePage.ePageType Type;
    public bool m_bIsPet;

	// Use this for initialization
	void Start ()
    {
        UIPanel panel = GetComponent<UIPanel>();
        float upPosx = CUIBack.startPosx;
        float upPosy = transform.localPosition.y;
        float downPosy = upPosy - m_SpaceFromBot;
        float downPosx = transform.parent.localPosition.x * -2 + (upPosx * -2);
        // The center x is half the width plus startPosx and the center y is minus half the height,
        // so the rect spans right and down.
        panel.SetRect(downPosx / 2 + CUIBack.startPosx, -downPosy / 2, downPosx, downPosy);

        if (m_Grid != null)
        {
            m_Grid.GetComponent<CGrid>().Init((int)downPosx);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
