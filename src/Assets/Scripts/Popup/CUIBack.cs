using UnityEngine;

public class CUIBack : MonoBehaviour
{
    public static int startPosx = 15;
    private UISprite m_Sprite;

	// Use this for initialization
	void Start ()
    {
        m_Sprite = GetComponent<UISprite>();
        float upPosx = startPosx;
        float upPosy = m_Sprite.transform.localPosition.y;
        float width = transform.parent.localPosition.x * -2 + (upPosx * -2);
        m_Sprite.width = (int)width;
        m_Sprite.height = (int)upPosy + 2;
    }
    
	// Update is called once per frame
	void Update ()
    {
		
	}
}
