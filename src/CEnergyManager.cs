/*
 * Tracks a play energy count that refills by one every m_MakingMinute minutes up to 10, storing
 * the count and the cycle start time in CGameData. Init must run first: it adds the refills earned
 * since the stored start time and sets the next goal time. After that, Update checks on m_Timer's
 * interval, adds energy when the goal passes and shows the countdown. Pop spends one energy and
 * saves, and PlusEnergy adds energy from outside.
 */
using UnityEngine;

public class CEnergyManager : MonoBehaviour
{
    long m_GoalTime = 0;

    public GameObject m_MaxEnergyLabelObj;
    public GameObject m_CurEnergyLabelObj;
    public GameObject m_RemainRegenTimeLabelObj;

    UILabel m_CurEnergyLabel;
    UILabel m_REmainRegenTimeLabel;

    /// <summary>
    /// Minutes needed to regenerate one energy; every span in this class is built from it.
    /// </summary>
    int m_MakingMinute = 10;

    CTimer m_Timer = new CTimer();

	// Use this for initialization
    public void Init()
    {
        m_CurEnergyLabel = m_CurEnergyLabelObj.GetComponent<UILabel>();
        m_REmainRegenTimeLabel = m_RemainRegenTimeLabelObj.GetComponent<UILabel>();

        m_Timer.Start(1.0f);

        if (CGameData.Instance.m_RemainEnergy >= 10)
        {
            m_RemainRegenTimeLabelObj.gameObject.SetActive(false);
            m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();
            return;
        }

        // Worked example: with 4 energy and a start time 25 minutes ago, went is 2 and goMore is 5
        // minutes. Energy becomes 6, the start time moves to 5 minutes ago, and the countdown
        // shows 05 : 00.
        long totalSpan = CUtile.GetCurTicks() - CGameData.Instance.m_RemainEnergyStartTime;
        long goalSpan = CUtile.GetTicks(0, m_MakingMinute, 0);

        long went = totalSpan / goalSpan;
        long goMore = totalSpan % goalSpan;

        if (went >= 0)
        {
            CGameData.Instance.m_RemainEnergy += (int)went;
        }
        else
        {
            // went is negative only when the stored start time is at least ten minutes in the
            // future. The start time is then set ten minutes back, so the goal falls due now.
            goMore = goalSpan;
        }
        

        if (CGameData.Instance.m_RemainEnergy >= CGameData.Instance.MaxEnergy)
        {
            // The count is clamped to 10, not to MaxEnergy, and the countdown is hidden.
            CGameData.Instance.m_RemainEnergy = 10;
            m_RemainRegenTimeLabelObj.gameObject.SetActive(false);
        }
        else
        {
            CGameData.Instance.m_RemainEnergyStartTime = CUtile.GetCurTicks() - goMore;
            m_GoalTime = CGameData.Instance.m_RemainEnergyStartTime + goalSpan;

            m_RemainRegenTimeLabelObj.gameObject.SetActive(true);
            m_REmainRegenTimeLabel.text = GetTimeStrByTimeSpan(CUtile.GetTimeSpanTick(m_GoalTime - CUtile.GetCurTicks()));
        }
        
        m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();
    }

	void Start ()
    {
        
	}

    //에너지를 캐릭터 말곤 충전할 수 있기때문에.
    public void PlusEnergy (int amount)
    {
        // Energy is capped at 10 and the countdown is hidden, but m_GoalTime is left unchanged.
        CGameData.Instance.m_RemainEnergy += amount;
        if (CGameData.Instance.m_RemainEnergy >= 10)
        {
            CGameData.Instance.m_RemainEnergy = 10;
            
            m_RemainRegenTimeLabelObj.gameObject.SetActive(false);
        }

        m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();
    }

	// Update is called once per frame
    void Update()
    {
        if (m_Timer.checkTimer() == false)
        {
            return;
        }

        // At full energy the label is refreshed and the countdown is hidden on each check.
        if (CGameData.Instance.m_RemainEnergy >= 10)
        {
            CGameData.Instance.m_RemainEnergy = 10;
            m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();

            m_RemainRegenTimeLabelObj.gameObject.SetActive(false);
            return;
        }

        long curTime = CUtile.GetCurTicks();

        // Adds at most one energy per check. Each new goal counts from the current time, not from
        // the missed goal.
        if (m_GoalTime <= curTime)
        {
            CGameData.Instance.m_RemainEnergy++;
            
            if (CGameData.Instance.m_RemainEnergy < 10)
            {
                CGameData.Instance.m_RemainEnergyStartTime = curTime;
                m_GoalTime = CGameData.Instance.m_RemainEnergyStartTime + CUtile.GetTicks(0, m_MakingMinute, 0);
            }
            else
            {
                m_RemainRegenTimeLabelObj.gameObject.SetActive(false);
            }

            m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();
        }

        if (m_RemainRegenTimeLabelObj.gameObject.activeSelf == true)
        {
            m_REmainRegenTimeLabel.text = GetTimeStrByTimeSpan(CUtile.GetTimeSpanTick(m_GoalTime - curTime));
        }
    }

    /// <summary>
    /// Only the minutes and seconds components are used, each padded to two digits: 5 min 7 s gives
    /// "05 : 07", and 65 minutes gives "05 : 00" because TimeSpan.Minutes drops whole hours.
    /// </summary>
    public static string GetTimeStrByTimeSpan(System.TimeSpan time)
    {
        string result = string.Empty;
        string minuteStr = string.Empty;
        string SecondStr = string.Empty;

        if (time.Minutes < 10)
        {
            minuteStr = "0";
        }
        minuteStr += time.Minutes;

        if (time.Seconds < 10)
        {
            SecondStr = "0";
        }
        SecondStr += time.Seconds;

        result += minuteStr + " : " + SecondStr;

        return result;
    }

    /// <summary>
    /// Returns false and changes nothing when energy is 0 or less.
    /// </summary>
    public bool Pop()
    {
        if (CGameData.Instance.m_RemainEnergy <= 0)
        {
            return false;
        }

        long addTime = CUtile.GetTicks(0, m_MakingMinute, 0);

        // At full energy no cycle is running, so a new 10-minute cycle starts now. Otherwise the
        // start time is set back from the current goal, so the running countdown continues.
        if (CGameData.Instance.m_RemainEnergy >= 10)
        {
            CGameData.Instance.m_RemainEnergyStartTime = CUtile.GetCurTicks();
            m_GoalTime = CGameData.Instance.m_RemainEnergyStartTime + addTime;
        }
        else
        {
            CGameData.Instance.m_RemainEnergyStartTime = m_GoalTime - addTime;
        }

        if (m_RemainRegenTimeLabelObj.gameObject.activeSelf == false)
        {
            // When the countdown was hidden, its text is preset to a full cycle so the label shows
            // a value before Update next refreshes it.
            m_REmainRegenTimeLabel.text = "10 : 00";
        }
        m_RemainRegenTimeLabelObj.gameObject.SetActive(true);

        CGameData.Instance.m_RemainEnergy--;
        CGameData.Instance.Save();

        m_CurEnergyLabel.text = CGameData.Instance.m_RemainEnergy.ToString();

        return true;
    }
}
