/*
 * Sizes a box collider to cover the rectangle between two marker objects, then keeps it switched
 * off until the object is enabled again.
 */
using UnityEngine;

public class CSreenBtn : MonoBehaviour
{
    public GameObject m_LeftTopObj;
    public GameObject m_RightBotObj;

    void Start()
    {
        // Width runs right and height runs down; markers at (-100, 50) and (100, -50) give a 200
        // by 100 box with zero depth.
        float x1Dis = m_RightBotObj.transform.localPosition.x - m_LeftTopObj.transform.localPosition.x;
        float y1Dis = m_LeftTopObj.transform.localPosition.y - m_RightBotObj.transform.localPosition.y;

        GetComponent<BoxCollider>().size = new Vector3(x1Dis, y1Dis);
        // OnEnable runs before Start on first activation, so the collider stays off until a later
        // enable.
        GetComponent<BoxCollider>().enabled = false;
    }
    public void OnEnable()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
	// Update is called once per frame
	void Update ()
    {
        
    }

    public void OnClick()
    {

    }
}
