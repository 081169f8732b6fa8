/*
 * A full-screen black overlay that fades in or out. Play sets the direction, the callback and the
 * starting alpha, and Update steps the alpha each frame. When a fade reaches its end the callback
 * gets true once; a fade-in then moves the overlay off screen, while a fade-out leaves it covering
 * the view.
 */
using System;
using UnityEngine;

public class CStartAndEndManager : MonoBehaviour
{

    private static CStartAndEndManager m_Instance;
    private CFadeOutManager.eType m_Type;
    private System.Action<bool> m_EndCallback = null;

    private UISprite m_Spr;


    float alpha = 1f;

    public CStartAndEndManager()
    {
    }

    public static CStartAndEndManager Instance
    {
        get
        {
            if (null == m_Instance)
            {
                // Found lazily by the scene object name; Init then caches the sprite and hides the
                // overlay on first access.
                m_Instance = GameObject.Find("StartAndEndManager").GetComponent<CStartAndEndManager>();
                m_Instance.Init();
            }
            return CStartAndEndManager.m_Instance;
        }
    }
    public GameObject m_BackImageObj;


    // Use this for initialization
    void Start()
    {

    }

    private void Init()
    {
        m_Spr = m_BackImageObj.GetComponent<UISprite>();
        Hide();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Type == CFadeOutManager.eType.FADEIN)
        {
            CalFadeIn();
        }
        else if (m_Type == CFadeOutManager.eType.FADEOUT)
        {
            CalFadeOut();
        }
    }

    public void Hide()
    {
        // Hiding moves the overlay to x -10000 instead of disabling it.
        this.transform.localPosition = new Vector3(-10000, 0);
    }

    public void Play(CFadeOutManager.eType type, System.Action<bool> callback = null)
    {
        m_Type = type;
        m_EndCallback = callback;
        this.transform.localPosition = Vector2.zero;

        if(type == CFadeOutManager.eType.FADEIN)
        {
            alpha = 1;
            m_Spr.color = new Color(0, 0, 0, 1);
        }
        else if(type == CFadeOutManager.eType.FADEOUT)
        {
            m_Spr.color = new Color(0, 0, 0, 0);
            alpha = 0;
        }
    }

    private void CalFadeOut()
    {
        if (alpha == 1)
        {
            return;
        }
        // At 0.4 per second a full fade takes 2.5 seconds; once alpha is clamped to 1, the early
        // return stops any further callbacks.
        alpha += Time.deltaTime * 0.4f;
        if (alpha > 1)
        {
            alpha = 1;
            if (m_EndCallback != null)
            {
                m_EndCallback(true);
            }
        }
        m_Spr.color = new Color(0, 0, 0, alpha);
    }

    private void CalFadeIn()
    {
        if (alpha == 0)
        {
            return;
        }
        alpha -= Time.deltaTime * 0.4f;
        if (alpha < 0)
        {
            alpha = 0;

            if (m_EndCallback != null)
            {
                m_EndCallback(true);
            }

            Hide();
        }
        m_Spr.color = new Color(0, 0, 0, alpha);
    }
}
