/*
 * Stretches a row background to the camera width and places its buttons near the right edge.
 */
using UnityEngine;

public class CItemManager : MonoBehaviour
{
    public enum ePage
    {
        SKILL,
        EQUIP,
        EQUIPSELECT,
        ATRIFACT,
        HOME
    }
    public GameObject[] m_ButtonObj;
    public ePage m_Type;

	// Use this for initialization
	void Start ()
    {
        UISprite bg = GetComponent<UISprite>();
        float SpaceFromSide = CUIBack.startPosx * 2;
        // Example: CamWidth 720 and startPosx 15 give 720 - 60 + 5 = 665, plus 10 for EQUIP or 11
        // for EQUIPSELECT; each button goes to x = w - 93 and keeps its y.
        float w = CConstValues.CamWidth - SpaceFromSide * 2;
        w += 5;
        if (m_Type == ePage.EQUIP)
        {
            w += 10;
        }
        else if (m_Type == ePage.EQUIPSELECT)
        {
            w += 11;
        }

        bg.width = (int)w;

        for (int i = 0; i < m_ButtonObj.Length; i++)
        {
            m_ButtonObj[i].transform.localPosition = new Vector3(w - 93, m_ButtonObj[i].transform.localPosition.y);
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
