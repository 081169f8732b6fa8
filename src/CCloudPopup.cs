/*
 * Cloud save and load popup: it shows localized captions and lets the player save, load or restore
 * through CGoogleManager. The two load buttons are gated on the LOAD and AUTOLOAD cloud timers
 * held in CGameData. Each button handler first hides this popup and then drives the shared NORMAL
 * popup, either as a TIME popup while a save runs or as an OK_CANCEL confirmation whose answer
 * callback starts the load or restore. Loads freeze the game by setting Time.timeScale to 0, and
 * LoadEndCallback sets it back to 1, rebuilds the map on success and restarts both timers. Update
 * ticks the timers every frame and re-enables a button once its timer is ready.
 */
using UnityEngine;

public class CCloudPopup : CPopupBase
{

    public GameObject m_LoadBntObj;
    public GameObject m_AutoLoadBtnObj;
    public GameObject m_LoadLabelObj;
    public GameObject m_AutoLoadLabelObj;
    public GameObject m_TitleObj;
    public GameObject m_SaveObj;
    public GameObject m_LoadObj;
    public GameObject m_RecoveringObj;

    public override bool HideByEscKey()
    {
        return true;
    }
    public override void Show()
    {
        // Captions are rewritten on every Show, so a change to m_bIsKorean takes effect the next
        // time the popup opens.
        if (CGameData.Instance.m_bIsKorean)
        {
            m_TitleObj.GetComponent<UILabel>().text = "클라우드";
            m_SaveObj.GetComponent<UILabel>().text = "저장하기";
            m_LoadObj.GetComponent<UILabel>().text = "불러오기";
            m_RecoveringObj.GetComponent<UILabel>().text = "복구하기";
        }
        else
        {
            m_TitleObj.GetComponent<UILabel>().text = "CLOUD";
            m_SaveObj.GetComponent<UILabel>().text = "SAVE";
            m_LoadObj.GetComponent<UILabel>().text = "LOAD";
            m_RecoveringObj.GetComponent<UILabel>().text = "RESTORE"; 
        }
        base.Show();
        // Button state is read from each timer's isReady after base.Show. Opening the popup during
        // the cooldown shows a load button disabled with its countdown label visible, and Update
        // turns it on later.
        VisibleLoad(CGameData.Instance[CGameData.eCloudTimer.LOAD].isReady);
        VisibleAuto(CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].isReady);
    }
    /// <summary>
    /// Closes this popup and starts a cloud save only on a true answer. The save's outcome is then
    /// reported through SaveEndCallback.
    /// </summary>
    void SaveAnswerCallback(bool reslut)
    {
        Hide();
        if (reslut)
        {
            CGoogleManager.Instance.Save(SaveEndCallback);
        }
    }
    /// <summary>
    /// First step of the restore flow: closes this popup and asks for confirmation in the NORMAL
    /// popup with time 0. LoadRepairCallback receives the answer.
    /// </summary>
    public void OnRepairClick()
    {
        Hide();
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "자동 저정된 데이터를 불러옵니다.\n\r데이터를 불러오면\n\r지금 게임 정보는 사라집니다.\n\r게임내 재화도 모두 사라집니다.\n\r불러오시겠습니까?", LoadRepairCallback, 0);
        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "load saving data. after load datem, current game date will remove. do you want to load?", LoadRepairCallback, 0);
        }
    }
    /// <summary>
    /// On a true answer, freezes game time, shows a TIME popup with time 5 and asks
    /// CGoogleManager.Rapair for the data. LoadEndCallback has to run afterwards to put timeScale
    /// back to 1. A false answer does nothing, because CNormalPopup has already hidden itself
    /// before calling back.
    /// </summary>
    public void LoadRepairCallback(bool result)
    {
        if (result)
        {
            Time.timeScale = 0;
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "읽는중입니다.", null, 5);

            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "loading....", null, 5);

            }
            CGoogleManager.Instance.Rapair(LoadEndCallback);
        }

    }
    /// <summary>
    /// Saves at once without asking. The TIME popup is shown before CGoogleManager.Save is called,
    /// so it is already up while the save runs, and SaveEndCallback replaces it with the outcome.
    /// </summary>
    public void OnSaveClick()
    {
        Hide();
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "저장중입니다..", null,5);

        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "saving..", null, 5);

        }
        CGoogleManager.Instance.Save(SaveEndCallback);
    }
    /// <summary>
    /// Works like LoadRepairCallback but calls CGoogleManager.Load instead of Rapair. Both paths
    /// finish in LoadEndCallback.
    /// </summary>
    public void LoadAnswerCallback(bool result)
    {
        if (result)
        {
            Time.timeScale = 0;
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "읽는중입니다.", null, 5);

            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.TIME, "loading....", null, 5);

            }
            CGoogleManager.Instance.Load(LoadEndCallback);
        }
    }
    /// <summary>
    /// First step of the load flow: uses the same confirmation text as the restore flow, but the
    /// answer goes to LoadAnswerCallback.
    /// </summary>
    public void OnLoadClick()
    {
        Hide();
        if (CGameData.Instance.m_bIsKorean)
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "자동 저정된 데이터를 불러옵니다.\n\r데이터를 불러오면\n\r지금 게임 정보는 사라집니다.\n\r게임내 재화도 모두 사라집니다.\n\r불러오시겠습니까?", LoadAnswerCallback, 0);
        }
        else
        {
            CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK_CANCEL, "load saving data. after load datem, current game date will remove. do you want to load?", LoadAnswerCallback, 0);
        }
    }
    /// <summary>
    /// Reports the save outcome in an OK popup with time 0, which starts no timer, so the message
    /// stays until the player presses OK.
    /// </summary>
    public void SaveEndCallback(bool result)
    {
        if (result)
        {
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "저장에 성공 하였습니다", null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "It was successfully saved", null, 0);
            }
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "저장에 실패 하였습니다", null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "It failed to save", null, 0);
            }
        }
    }
    /// <summary>
    /// Ends both load paths. timeScale is reset first, on success and on failure alike, so a failed
    /// load does not leave the game frozen.
    /// </summary>
    public void LoadEndCallback(bool result)
    {
        Time.timeScale = 1;
        if (result)
        {
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "읽어오기에 성공 하였습니다", null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "It succeeded in Load", null, 0);
            }
            // On success, the loaded data is saved locally and audio restarts with the loaded
            // theme's BGM. The in-game map is then rebuilt for that theme, and both timers restart
            // with (0, 10, 0), which keeps both load buttons unusable until the timers run out
            // again.
            CGameData.Instance.Save();
            CStaticValues.m_SoundPlayer.StopAll();
            CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);
            CStaticValues.m_MapManager.CreateInGameMap(CGameData.Instance.Theme, -100, CObjBase.eDirection.RIGHT, true, false);
            CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].Start(0, 10, 0);
            CGameData.Instance[CGameData.eCloudTimer.LOAD].Start(0, 10, 0);
        }
        else
        {
            if (CGameData.Instance.m_bIsKorean)
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "읽어오기에 실패 하였습니다", null, 0);
            }
            else
            {
                CStaticValues.m_PopManager[CPopupManager.ePopup.NORMAL].Show(CNormalPopup.eType.OK, "Failed to Load", null, 0);
            }
        }
        CStaticValues.m_SoundPlayer.PlayBGM(CGameData.Instance.Theme);
        // The null check lets this run in scenes that have no CAutoSpiderManager.
        if (CAutoSpiderManager.Instance != null)
        {
            CAutoSpiderManager.Instance.Invalidate();
        }
    }
    public void OnCloseClick()
    {

        Hide();
    }

    /// <summary>
    /// Ticks each timer every frame. On the frame a timer is ready while its button is still
    /// disabled, it enables that button, sets it to Normal and hides its countdown label through
    /// VisibleLoad or VisibleAuto.
    /// </summary>
    void Update()
    {
        CGameData.Instance[CGameData.eCloudTimer.LOAD].Tick();
        if (CGameData.Instance[CGameData.eCloudTimer.LOAD].isReady && !m_LoadBntObj.GetComponent<UIButton>().enabled)
        {
            m_LoadBntObj.GetComponent<UIButton>().enabled = true;
            m_LoadBntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            VisibleLoad(true);
        }
        CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].Tick();
        if (CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].isReady)
        {
            if (m_AutoLoadBtnObj.GetComponent<UIButton>().enabled)
            {
                return;
            }
            m_AutoLoadBtnObj.GetComponent<UIButton>().enabled = true;
            m_AutoLoadBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            VisibleAuto(true);
        }
    }
    /// <summary>
    /// Enables or disables the Load button, and shows its countdown label only while the button is
    /// disabled. For example, VisibleLoad(false) leaves the button in the Disabled state with
    /// m_LoadLabelObj active.
    /// </summary>
    public void VisibleLoad(bool bIsVisible)
    {
        m_LoadBntObj.GetComponent<UIButton>().enabled = bIsVisible;
        if (bIsVisible == false)
        {
            m_LoadBntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
        }
        else
        {
            m_LoadBntObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
        }
        m_LoadLabelObj.SetActive(!bIsVisible);
    }
    /// <summary>
    /// Same as VisibleLoad, but for the auto-load button and its label.
    /// </summary>
    public void VisibleAuto(bool bIsVisible)
    {
        m_AutoLoadBtnObj.GetComponent<UIButton>().enabled = bIsVisible;
        if (bIsVisible == false)
        {
            m_AutoLoadBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, false);
        }
        else
        {
            m_AutoLoadBtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
        }
        m_AutoLoadLabelObj.SetActive(!bIsVisible);
    }
    public void Init()
    {

    }
    void Start()
    {
        // Each timer is bound to its label with (0, 10, 0) through Init before its first isReady
        // check, and then its button is set from that state.
        CGameData.Instance[CGameData.eCloudTimer.LOAD].Init(m_LoadLabelObj, 0, 10, 0);
        VisibleLoad(CGameData.Instance[CGameData.eCloudTimer.LOAD].isReady);
        CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].Init(m_AutoLoadLabelObj, 0, 10, 0);
        VisibleAuto(CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].isReady);
    }
}
