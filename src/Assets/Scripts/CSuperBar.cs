/*
 * Shows a countdown bar that drains from full to empty over a given time and then hides itself.
 * Play records the start time and places the bar 140 above the given point, and Update sets the
 * slider to the remaining fraction each frame. Hiding moves the bar to x -10000 instead of
 * deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSuperBar : MonoBehaviour
{
    public GameObject m_SliderObj;

    private float m_MaxTime;
    private float StartTime;
    private bool m_bIsVisible;
    private Slider m_Slider;

    public void Init()
    {
        transform.localPosition = new Vector3(0, 140f);
    }

    public Transform Parent
    {
        set
        {
        }
    }

    public Vector2 Pos
    {
        set
        {
            // Ignored while hidden, so Play must set m_bIsVisible before it assigns Pos.
            if (m_bIsVisible)
            {
                transform.localPosition = new Vector3(value.x, value.y + 140);
            }            
        }
    }

    public void Play(float maxtime, Vector2 pos)
    {
        m_bIsVisible = true;
        transform.localPosition = new Vector3(0, transform.localPosition.y);
        m_MaxTime = maxtime;
        StartTime = Time.time;
        Pos = pos;
    }
    void Awake()
    {
        m_Slider = m_SliderObj.GetComponent<Slider>();
        Hide();
    }
	// Use this for initialization
	void Start ()
    {
    }

    public void Hide()
    {
        transform.localPosition = new Vector3(-10000, transform.localPosition.y);
        m_bIsVisible = false;
    }

	// Update is called once per frame
	void Update ()
    {
        if (!m_bIsVisible)
        {
            return;
        }
        float curtime = Time.time - StartTime;
        // Remaining fraction of the time: with maxtime 4 and 1 elapsed, the value is 0.75.
        m_Slider.value = (m_MaxTime - curtime) / m_MaxTime;
        if (curtime >= m_MaxTime)
        {
            Hide();
        }
	}
}
