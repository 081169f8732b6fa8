/*
 * Feedback popup that shows a Google Forms page in a WebViewObject. Start creates the web view
 * once, and Show loads the Korean or English form URL, sets margins and makes the view visible.
 * Hide moves the popup off-screen and hides the view.
 */
using UnityEngine;

public class CMadangPopup : CPopupBase {
    private WebViewObject webViewObject;

    public override void Show()
    {
        transform.localPosition = Vector2.zero;
        CStaticValues.m_PopManager.Show();
        string url = "https://docs.google.com/forms/d/FEEDBACK_FORM_ID_KO/viewform?usp=send_form";
        if (!CGameData.Instance.m_bIsKorean)
         {
             url = "https://docs.google.com/forms/d/FEEDBACK_FORM_ID_EN/viewform?usp=send_form";
        }
        // webViewObject is used here without a null check, so Show depends on Start having created
        // it.
        webViewObject.LoadURL(url);
        webViewObject.SetMargins(30, 120, 30, 50);
        webViewObject.SetVisibility(true);
    }
    public override void Hide()
    {
        
        CStaticValues.m_PopManager.Hide();
        transform.localPosition = new Vector3(-10000, transform.localPosition.y);
        // This check covers a Hide that runs before Start has created the web view.
        if (webViewObject == null)
        {
            return;
        }
        webViewObject.SetVisibility(false);
    }
    public override bool HideByEscKey()
    {
        return true;
    }
    void Start () {
        StartWebView();
    }
    void Update () {}

    /// <summary>
    /// The guard keeps repeated calls to a single web view. Messages from the page's JavaScript are
    /// only logged.
    /// </summary>
    public void StartWebView()
    {
        if (webViewObject != null)
        {
            return;
        }
        webViewObject =
            (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        webViewObject.Init((msg) =>
        {
            Debug.Log(string.Format("CallFromJS[{0}]", msg));
        }, false);
    }

}
