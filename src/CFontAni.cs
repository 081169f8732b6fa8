/*
 * Plays a single-shot text animation on the "coins" layer, with the sorting layer picked by
 * m_Block. Between plays it is parked off-screen, and the end callback of each play parks it
 * again.
 */
using UnityEngine;

public class CFontAni : MonoBehaviour
{
    CAniClipManager m_Anim;
    public bool m_Block;

	void Start () 
    {
        m_Anim = GetComponent<CAniClipManager>();
		m_Anim.SetLayer ("coins");
        
        if(m_Block == true)
            m_Anim.SetSortingLayer("block");
        else
            m_Anim.SetSortingLayer("dodge");

        Stop();
	}

    public void Stop()
    {
        m_Anim.Stop();
        transform.localPosition = new Vector3(-10000, 0);
    }

    public void AniEndCallback(string aniName)
    {
        Stop();
    }

    public void Play(Vector2 pos)
    {
        m_Anim.Play(0, CAniClipManager.RepeatType.STOP, AniEndCallback);
        transform.localPosition = pos;
    }

    void Update()
    {

    }
}
