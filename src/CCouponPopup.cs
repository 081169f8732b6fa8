/*
 * Coupon entry popup: the player builds a code of at most 20 pieces with Add and OnDelete, and
 * OnOk sends it to a web endpoint in the SendCoupon coroutine. The Google user id is sent along
 * with the code. The numeric reply picks the reward: 0 means the coupon was already used, a value
 * above 100000 sets unlimited auto spider catching, a negative value goes to rune stones and any
 * other positive value goes to gems. Each reward is followed by a local save and a message in the
 * NORMAL popup.
 */
using UnityEngine;
using System.Collections;

public class CCouponPopup : CPopupBase
{

    public GameObject m_TitleObj;
    public GameObject m_CenterLabelObj;
    public GameObject m_OkLabelObj;

    static CCouponPopup m_Instance;

    /// <summary>
    /// Finds the scene object named couponPopup on first read and caches its component, so that
    /// object must exist the first time Instance is used.
    /// </summary>
    public static CCouponPopup Instance
    {
        get {
            if (m_Instance == null)
            {
                m_Instance = GameObject.Find("couponPopup").GetComponent<CCouponPopup>();
            }	
            return m_Instance;
        }
    }

    public GameObject m_CouponLabelObj;
    UILabel m_CouponLabel;

    public override bool HideByEscKey()
    {
        return true;
    }

    public override void Show()
    {
        if (CGameData.Instance.m_bIsKorean)
        {
            m_TitleObj.GetComponent<UILabel>().text = "쿠폰입력";
            m_CenterLabelObj.GetComponent<UILabel>().text = "쿠폰코드를 입력해주세요";
            m_OkLabelObj.GetComponent<UILabel>().text = "확인";
        }
        else
        { 
            m_TitleObj.GetComponent<UILabel>().text = "COUPON";
            m_CenterLabelObj.GetComponent<UILabel>().text = "Please enter your coupon code";
            m_OkLabelObj.GetComponent<UILabel>().text = "OK";
        }
        base.Show();
        // Show clears the label, the code and the count, so each opening starts empty.
        // m_CouponLabel is assigned in Start, so Show needs Start to have run first.
        m_CouponLabel.text = string.Empty;
        m_Code = string.Empty;
        m_CurCursorPos = 0;
    }

    public override void Hide()
    {
        base.Hide();
    }

    void Start()
    {
        m_CouponLabel = m_CouponLabelObj.GetComponent<UILabel>();

    }

    void Update()
    {

    }
    /// <summary>
    /// m_CurCursorPos counts Add calls, not characters. It caps input at 20 and tells OnDelete
    /// whether anything is left to remove.
    /// </summary>
    int m_CurCursorPos;
    string m_Code = string.Empty;
    /// <summary>
    /// Appends str and refreshes the label, and ignores any call after the 20th. Each call counts
    /// as one piece whatever the length of str, while OnDelete removes a single character, so input
    /// is expected one character at a time.
    /// </summary>
    public void Add(string str)
    {
        if (m_CurCursorPos >= 20)
        {
            return;
        }
        m_Code += str;
        m_CurCursorPos++;
        m_CouponLabel.text = m_Code;
    }
    /// <summary>
    /// Checks run in order. Without a Google connection it shows a login message and stops, and
    /// with an empty code it only closes. Otherwise it shows a TIME popup with time 0, which starts
    /// no timer, and SendCoupon hides that popup when the reply arrives.
    /// </summary>
    public void OnOk()
    {
        if (CGoogleManager.Instance.bIsConnected == false)
        {
            Hide();
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "구글 로그인이 필요합니다.\n\r이미 로그인이 된경우 폰>>옵션>>어플리케이션>>Google Play 서비스>>캐시지우기를 실행한후 게임을 다시 실행해주십시오.", null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Google login is required..", null, 0);
            
            }
            return;
        }
        if (m_CurCursorPos == 0)
        {
            Hide();
            return;
        }
        Hide();
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME,"송신중입니다.", null, 0);

        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "It is in communication.", null, 0);

        }
        StartCoroutine("SendCoupon");
    }
    IEnumerator SendCoupon()
    {
        WWWForm form = new WWWForm();
        string id = CGoogleManager.Instance.GetID();
        // user_id is added only when GetID returns a value. The code sent is the label text, which
        // always matches m_Code.
        if (id != null)
        {
            form.AddField("user_id", id);
        }
        form.AddField("code", m_CouponLabel.text);

        WWW ww = new WWW("https://lorvitia.example/json.php", form);
        // Waits here until the request completes.
        yield return ww;

        try
        {
            // The waiting popup is hidden before the reply is parsed, so a result popup then takes
            // its place.
            CStaticValues.m_PopManager.Hide();
            // Drops the reply's first character and parses the rest as an int. For a reply made of
            // one leading character followed by 500, val is 500. A parse failure goes to the catch
            // and shows a generic failure message.
            int val = System.Convert.ToInt32(ww.text.Remove(0, 1));
            Debug.Log("val = " + val);
            if (val == 0)
            {
                if (CGameData.Instance.m_bIsKorean)
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "이미 사용 한 쿠폰번호 입니다.", null, 0);
                }
                else
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "The coupon number is already used.", null, 0);

                }
                yield break;
            }
            // This check comes before the gem branch, so a reply of 100001 grants unlimited auto
            // catching rather than gems.
            if (val > 100000)
            {
                CGameData.Instance.m_AutoSpiderKillCnt = -1;
                CGameData.Instance.Save();
                if (CGameData.Instance.m_bIsKorean)
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "자동거미잡기 무제한", null, 0);
                }
                else
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Infinity Auto catching spider", null, 0);
                }
                yield break;
            }
            if (val < 0)
            {
                // A negative reply is turned positive: -30 assigns 30 to PlusArtiGem and the
                // message reports 30.
                CGameData.Instance.PlusArtiGem = -val;
                CGameData.Instance.Save();
                if (CGameData.Instance.m_bIsKorean)
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, string.Format("룬스톤 {0}개를 획득 하였습니다", -val), null, 0);
                }
                else
                {
                    CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, string.Format("RuneStone has acquired {0}", -val), null, 0);
                }
                yield break;
            }
            // Remaining values, from 1 to 100000, are assigned to PlusCash and reported as gems.
            CGameData.Instance.PlusCash = val;
            CGameData.Instance.Save();
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, string.Format("보석 {0}개를 획득 하였습니다", val), null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, string.Format("Gem has acquired {0}", val), null, 0);
            }
        }
        catch
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, CGameData.Instance.m_bIsKorean ? "실패 하였습니다." : "Failed.", null, 0);
            yield break;
        }
    }
    /// <summary>
    /// Removes the last character and decrements the count, and does nothing when the code is
    /// empty.
    /// </summary>
    public void OnDelete()
    {
        if (m_CurCursorPos <= 0)
        {
            return;
        }
        m_CurCursorPos--;
        m_Code = m_Code.Remove(m_Code.Length - 1);
        m_CouponLabel.text = m_Code;
    }

}
