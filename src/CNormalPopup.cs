/*
 * Shared message popup that the other popups use through CStaticValues.m_PopManager. Show sets the
 * text, stores one callback and picks a button layout by eType: OK shows one button, OK_CANCEL
 * shows two and TIME shows none. A nonzero time starts m_Timer for OK and TIME, and Update hides
 * the popup when the timer runs out without calling the callback. Each new Show replaces the
 * callback and stops any running timer.
 */
using UnityEngine;

public class CNormalPopup : CPopupBase
{
    public enum eType
    {
        OK,
        OK_CANCEL,
        TIME,
    }

    public GameObject m_OnlyOkObj;
    public GameObject m_OkObj;
    public GameObject m_CancelObj;

    public GameObject m_OkBtnParent;
    public GameObject m_OkCancelBtnParent;
    public GameObject m_LabelObj;
    System.Action<bool> m_Callback;
    UILabel m_Label;
    CTimer m_Timer = new CTimer();
    public override bool HideByEscKey()
    {
        return true;
    }

    public override void Show(eType type, string text, System.Action<bool> callback=null,float time=0)
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            m_OnlyOkObj.GetComponent<UILabel>().text = "확인";
            m_OkObj.GetComponent<UILabel>().text = "확인";
            m_CancelObj.GetComponent<UILabel>().text = "취소";
        }
        else
        {
            m_OnlyOkObj.GetComponent<UILabel>().text = "Ok";
            m_OkObj.GetComponent<UILabel>().text = "Ok";
            m_CancelObj.GetComponent<UILabel>().text = "Cancel";
        }
        base.Show();
        // Placed at y -433 after base.Show.
        transform.localPosition = new Vector3(0, -433);
        m_Callback = callback;
        // Stopping here keeps a timer started by an earlier Show from closing this one.
        m_Timer.Stop();

        switch (type)
        {
            case eType.OK:
                {
                    if (time!=0)
                    {
                        m_Timer.Start(time);
                    }

                    m_OkBtnParent.SetActive(true);
                    m_OkCancelBtnParent.SetActive(false);
                    break;
                }
            // OK_CANCEL ignores time, so a confirmation stays open until it is answered.
            case eType.OK_CANCEL:
                {
                    m_OkBtnParent.SetActive(false);
                    m_OkCancelBtnParent.SetActive(true);
                    break;
                }
            // TIME and any other value show no buttons, so only the timer or another Hide call
            // closes the popup. With time 0 it stays open, which is how CCouponPopup's waiting
            // message works.
            default:
                {
                    if (time != 0)
                    {
                        m_Timer.Start(time);
                    }
                    m_OkBtnParent.SetActive(false);
                    m_OkCancelBtnParent.SetActive(false);
                    break;
                }
        }

        // m_Label is assigned in Start, so Show needs Start to have run first.
        m_Label.text = text;
    }

    void Start()
    {
        m_Label = m_LabelObj.GetComponent<UILabel>();
    }

    void Update()
    {
        if (m_Timer.checkTimer())
        {
            m_Timer.Stop();
            Hide();
        }
    }
    public void OnOkClick()
    {
        // Hides before invoking the callback, so a popup that the callback opens is not closed by
        // this Hide.
        Hide();
        if (m_Callback != null)
        {
            m_Callback(true);
        }
        m_Timer.Stop();
    }
    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// Same order as OnOkClick, but passes false to the callback.
    /// </summary>
    public void OnCancelClick()
    {
        Hide();
        if (m_Callback != null)
        {
            m_Callback(false);
        }
        m_Timer.Stop();
    }

}
