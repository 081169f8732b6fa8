/*
 * Credits popup: Show writes the version from CConstValues.VER into its label after base.Show. Its
 * buttons either open external web pages with Application.OpenURL or close the popup.
 */
using UnityEngine;

public class CCreditPopup : CPopupBase
{
    public GameObject m_VerLabelObj;

    public override void Show()
    {
        base.Show();
        // Rewritten on every Show as "ver " followed by VER.
        m_VerLabelObj.GetComponent<UILabel>().text = "ver " + CConstValues.VER;
    }
    public void OnTeamBtnClick()
    {
        Application.OpenURL("http://facebook.com/lorvitia");
    }

    public void OnDevBtnClick()
    {
        Application.OpenURL("http://facebook.com/example.developer");
    }
    public void OnArtistBtnClick()
    {
        Application.OpenURL("http://facebook.com/example.artist");
    }

    public void OnCloseBtnClick()
    {
        Hide();
    }
    public  void OnMusicBtnClick()
    {
      
        Application.OpenURL("http://www.bensound.com/royalty-free-music ");
    }
    public override bool HideByEscKey()
    {
        return true;
    }
}
