/*
 * Shows one gear stat as a bar filled to its share of the type's maximum, with an arrow and the
 * signed difference against the equipped gear's value.
 */
using UnityEngine;

public class CEquipScrollBar : MonoBehaviour
{
    public GameObject m_MidSprObj;
    public GameObject m_ArrowObj;
    public GameObject m_LabelObj;

    /// <summary>
    /// Example: hero 30, my 45, max 100 gives ratios 0.30 and 0.45, so the red arrow shows and the
    /// label reads 15; with my at 20 the arrow is blue and the label reads -10.
    /// </summary>
    public void SetData(int hero, int my, int max)
    {
        int changedAmount = my - hero;

        float myItemRatio = my / (float)max;
        float heroRatio = hero / (float)max;
        GetComponent<UISlider>().value = myItemRatio;   

        m_MidSprObj.GetComponent<UISprite>().fillAmount = myItemRatio;


        if (myItemRatio > heroRatio)
        {
            m_ArrowObj.SetActive(true);
            m_LabelObj.SetActive(true);
            m_LabelObj.GetComponent<UILabel>().color = Color.red;
            m_LabelObj.GetComponent<UILabel>().text = (changedAmount).ToString();
            m_ArrowObj.GetComponent<UISprite>().spriteName = "equipment_redarrow";
        }
        else if(myItemRatio < heroRatio)
        {
            m_ArrowObj.SetActive(true);
            m_LabelObj.SetActive(true);
            m_LabelObj.GetComponent<UILabel>().color = new Color(0 / 255.0f, 144 / 255.0f, 1);
            m_LabelObj.GetComponent<UILabel>().text = (changedAmount).ToString();
            m_ArrowObj.GetComponent<UISprite>().spriteName = "equipment_bluearrow";
        }
        else
        {
            // Equal values hide both the arrow and the label.
            m_LabelObj.SetActive(false);
            m_ArrowObj.SetActive(false);
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
