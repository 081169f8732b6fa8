/*
 * Shows the map title banner. SetMapName picks the chapter and name text from the current map
 * mode, Show places the banner and replays its scale-in, PlayHide fades the banner and both
 * labels, and HideEndCallback moves it away.
 */
using UnityEngine;

public class CTitleMapNameManager : MonoBehaviour
{
    public GameObject m_NameLabel;
    public GameObject m_ChapterLabel;

    public void SetMapName()
    {
        switch (CMapManager.m_Type)
        {
            default:
                // Modes without their own case show the 0-based theme index plus one, so theme 0
                // reads "CHAPTER 1".
                m_ChapterLabel.GetComponent<UILabel>().text = "CHAPTER " + (CGameData.Instance.m_CurPlayTheme + 1);
                m_NameLabel.GetComponent<UILabel>().text = CStringFactory.GetThemeMapNameInGame(CGameData.Instance.Theme, 0, 2);
                break;
            case CMapManager.eMode.BOSSMODE:
                m_ChapterLabel.GetComponent<UILabel>().text = "ENJOY";
                m_NameLabel.GetComponent<UILabel>().text = "BOSS MODE";
                break;
            case CMapManager.eMode.GHOSTMODE:
                m_ChapterLabel.GetComponent<UILabel>().text = "ENJOY";
                m_NameLabel.GetComponent<UILabel>().text = "GHOST MODE";
                break;
            case CMapManager.eMode.RAIDMODE:
                m_ChapterLabel.GetComponent<UILabel>().text = "ENJOY";
                m_NameLabel.GetComponent<UILabel>().text = "RAID MODE";
                break;
            case CMapManager.eMode.RUNMODE:
                m_ChapterLabel.GetComponent<UILabel>().text = "ENJOY";
                m_NameLabel.GetComponent<UILabel>().text = "RUN GAME";
                break;
        }
        
    }

    public void Show()
    {
        SetMapName();
        transform.localPosition = new Vector3(0, -300);
        // All four tweens are reset but only the scale plays here; the alpha tweens wait at their
        // start until PlayHide, so every Show fades again from the beginning.
        GetComponent<TweenScale>().ResetToBeginning();
        GetComponent<TweenAlpha>().ResetToBeginning();
        m_ChapterLabel.GetComponent<TweenAlpha>().ResetToBeginning();
        m_NameLabel.GetComponent<TweenAlpha>().ResetToBeginning();

        GetComponent<TweenScale>().PlayForward();
    }

    public void PlayHide()
    {
        GetComponent<TweenAlpha>().PlayForward();
        m_ChapterLabel.GetComponent<TweenAlpha>().PlayForward();
        m_NameLabel.GetComponent<TweenAlpha>().PlayForward();
    }

    public void HideEndCallback()
    {
        // Moves the banner to y 500 after the fade; the next Show puts it back at y -300.
        transform.localPosition = new Vector3(0, 500);
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
