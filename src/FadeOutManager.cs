/*
 * Drives a full-screen sprite overlay for fades and flashes. Play picks a per-frame routine by
 * eType from an array in enum order, and Update runs it each frame. Fades move alpha by 0.4 per
 * second, so a full fade takes 2.5 seconds, and then call m_EndCallback once. Visibility is set by
 * position: x = 0 counts as shown, and Hide parks the object at x = -10000. m_Spr, used by the
 * fade routines and SetAlpha, is assigned only in Init past its early return.
 */
using UnityEngine;

public class CFadeOutManager : MonoBehaviour {
	SpriteRenderer m_Spr;
    public bool m_bIsLoading = false;
    public enum eType
    {
        NONE,
        FADEOUT,
        FADEIN,
        FLASH,
    };
    float alpha = 1.0f;
    public delegate void noReturnNoArg();
    noReturnNoArg m_Calculation;
    CTimer m_FlashTimer = new CTimer();
    public noReturnNoArg m_EndCallback = null;
    
    public void Init(bool bIsCallAtInGame)
	{
		if (!CBackgroundMain.m_bIsCallFromStart && !bIsCallAtInGame)
		{
			transform.localPosition = new Vector3 (-10000, 0);
			return;
		}
		m_Spr = GetComponent<SpriteRenderer>();
		m_Spr.sortingLayerName  = "coins";
		
		// Scale follows the camera: with CamWidth 20 on a 1920x1080 screen, the x scale is 20 / 32
		// = 0.625 and the y scale is 11.25 / 32, about 0.35.
		transform.localScale = new Vector3(CConstValues.CamWidth / 32.0f,
			                                   (CConstValues.CamWidth * Screen.height / Screen.width) / 32.0f);
		transform.localPosition = new Vector3 (CConstValues.CamWidth / 2.0f, 0);
	}
    public void Play(eType type, noReturnNoArg callback = null)
    {
        m_EndCallback = callback;
        if (!m_bIsLoading)
            transform.localPosition = Vector2.zero;
        // The array order must match eType (NONE, FADEOUT, FADEIN, FLASH), since the enum value is
        // used as the index.
        noReturnNoArg[] arrayCalculation = { DefalutFunc, CalFadeOut, CalFadeIn, FlashFunc };
        m_Calculation = arrayCalculation[(int)type];


        if (type == eType.FADEIN)
        {
            alpha = 1.0f;
			GetComponent<SpriteRenderer>().color = new Color(0, 0,0,1);
        }
        else if (type == eType.FADEOUT)
        {
			SpriteRenderer spr = GetComponent<SpriteRenderer>();
			Color clr = new Color(0, 0,0,0);
			GetComponent<SpriteRenderer>().color = clr;
			spr.color = clr;
            alpha = 0.0f;
        }
        else if (type == eType.FLASH)
        {
            alpha = 1.0f;
            GetComponent<SpriteRenderer>().color = Color.white;
            m_FlashTimer.Start(0.05f);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = Color.black;
        }



    }
    public bool bIsVisible
    {
        get
        {
            return transform.localPosition.x == 0;
        }
    }
    public void SetAlpha(float a)
    {
        transform.localPosition = Vector3.zero;
        // Play(NONE) stops any running fade, clears m_EndCallback and sets the colour to opaque
        // black before alpha is overridden.
        Play(eType.NONE);
        alpha = a;
        m_Spr.color = new Color(0, 0, 0, alpha);
    }
    public void Hide()
    {
        transform.localPosition = new Vector3(-10000, 0);
    }
    void Start()
    {
    }
    void CalFadeOut()
    {
        // Clamping alpha to exactly 1 below makes this early return stop the routine, so the
        // callback fires once.
        if (alpha == 1.0f)
            return;
        alpha += Time.deltaTime * 0.4f;
        if (alpha > 1.0f)
        {
            alpha = 1.0f;
            if (m_EndCallback != null) m_EndCallback();
        }
        m_Spr.color = new Color(0, 0, 0, alpha);
    }
    void CalFadeIn()
    {
        if (alpha == 0.0f)
            return;
        alpha -= Time.deltaTime * 0.4f;
        if (alpha < 0.0f)
        {
            alpha = 0;
            if (m_EndCallback != null) m_EndCallback();

            Hide();
        }
        m_Spr.color = new Color(0, 0, 0, alpha);
    }
    /// <summary>
    /// A flash ends after 0.05 seconds by hiding the overlay; it does not call m_EndCallback.
    /// </summary>
    void FlashFunc()
    {
        if (m_FlashTimer.checkTimer())
        {
            m_FlashTimer.Stop();
            Hide();
        }
    }
    void DefalutFunc()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (m_Calculation != null)
            m_Calculation();
    }

    public void OnStartFadeOut()
    {
        Play(CFadeOutManager.eType.FADEIN);
    }
}
