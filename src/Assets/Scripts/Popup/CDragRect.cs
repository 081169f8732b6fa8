/*
 * Sizes this object's BoxCollider to the scroll area. Width is twice the parent's negated x minus
 * twice CUIBack.startPosx, height is the object's own y minus CScrollView.m_SpaceFromBot, and the
 * box is centered so it extends right and down.
 */
using UnityEngine;

public class CDragRect : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        float upPosx = CUIBack.startPosx;
        float upPosy = transform.localPosition.y;
        float downPosx = transform.parent.localPosition.x * -2 + (upPosx * -2);
        float downPosy = upPosy;
        downPosy -= CScrollView.m_SpaceFromBot;
        BoxCollider collider = GetComponent<BoxCollider>();
        collider.center = new Vector3(downPosx / 2, -downPosy / 2);
        collider.size = new Vector3(downPosx, downPosy);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
