/*
 * Runs a cooldown of hours, minutes and seconds against wall-clock ticks, switching a button and a
 * countdown label between ready and waiting states. Init sets the duration and the UI objects,
 * Start begins a run and saves game data, and Tick, called repeatedly, writes the remaining time
 * to the label until the run ends. Save and Load keep only the running flag and the start tick, so
 * the duration always comes from Init.
 */
using UnityEngine;
using System;
using System.IO;

public class CTimerEX{

	bool m_bIsPlaying = false;
	GameObject m_LabelObj = null;
	GameObject m_BtnObj = null;
	int m_Sec;
	int m_Min = 5;
	int m_Hour;

	public long m_StartTime;


	public bool isReady{
		get{
			if(!m_bIsPlaying)
				return true;
			
			// Current ticks are today's date plus the current time of day. A run that crosses
			// midnight gives a negative diff, which is treated as finished below.
			long CPUTick = CUtile.GetCurTicks();
			long diff = CPUTick - m_StartTime;
			long GoalTick = CUtile.GetTicks(m_Hour,m_Min,m_Sec);
			
			if(diff>=GoalTick)
			{
				m_bIsPlaying = false;
				return true;
			}
			if(diff<0)
			{
				m_bIsPlaying = false;
				return true;
			}
			return false;
		}
		set{
			// Setting false marks the timer as running again without taking a new start tick.
			m_bIsPlaying = !value;
		}
	}

	public CTimerEX(){
	}

	// 퀘스트 전용
	public void Visible(bool bIsVisible){
		if (m_BtnObj != null) {
			m_BtnObj.GetComponent<UIButton>().enabled = bIsVisible;
			// Ready enables the button and hides the label, while waiting disables the button and
			// shows the label.
			if(!bIsVisible)
			{
				m_BtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled,false);
			}
			else
				m_BtnObj.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,false);
		}
		if (m_LabelObj != null) {
			m_LabelObj.SetActive(!bIsVisible);
		}
	}

	public void Init(GameObject UiLabel, GameObject UiBtn, int hour = 0, int min= 10, int sec = 0){
		m_Hour = hour;
		m_Min = min;
		m_Sec = sec;
		m_LabelObj = UiLabel;
		m_BtnObj = UiBtn;
		// Reading isReady here clears the running flag if a loaded start tick is already past the
		// duration, so the UI opens in the right state.
		Visible (this.isReady);
	}

	//버튼이 없을시 사용합니다
	public void Init(GameObject UiLabel, int hour = 0, int min=10, int sec = 0){
		m_Hour = hour;
		m_Min = min;
		m_Sec = sec;
		m_LabelObj = UiLabel;
		Visible (this.isReady);
	}

	public void Start(int hour=0, int min=5, int sec=0){

		m_Hour = hour;
		m_Min = min;
		m_Sec = sec;
		
		m_StartTime = CUtile.GetCurTicks();
		m_bIsPlaying = true;
		Visible (false);
			
		//세이브
		CGameData.Instance.Save ();

	}

	public void Save(BinaryWriter fp){
		fp.Write (m_bIsPlaying);
		fp.Write (m_StartTime);
	}
	
	public void Load(BinaryReader fp){
		m_bIsPlaying = fp.ReadBoolean();
		m_StartTime = fp.ReadInt64 ();		
	}

	// 실행중이 아니면 리턴
	// 자동적으로 visble상태를 바꿉니다
	public void Tick(){
		
		//실행 중이 아닐때는 리턴
		if (!m_bIsPlaying) {
			return;
		}
		
		long CPUTick = CUtile.GetCurTicks();
		long diff = CPUTick - m_StartTime;
		long GoalTick = CUtile.GetTicks(m_Hour,m_Min,m_Sec);
		
		if(diff >= GoalTick)
		{
			m_bIsPlaying = false;
			Visible(true);
		}
		else if( m_LabelObj !=null)
		{
			// The remaining time is the duration minus the time already elapsed.
			string timeTxt = GetTimeStrByTimeSpan(CUtile.GetTimeSpanTick(GoalTick -diff));
			
			if(m_LabelObj!=null)
			{
				m_LabelObj.GetComponent<UILabel>().text = timeTxt;
			}
			
			
		}
		 
		
	}

	string GetTimeStrByTimeSpan(TimeSpan time)
	{
		string timeTxt = string.Empty;
		string minTxt=string.Empty;
		string secTxt=string.Empty;
		string hourTxt=string.Empty;
		
		if(time.Hours < 10)
		{
			hourTxt = "0";
		}
		hourTxt+= time.Hours;
		
		if(time.Minutes < 10)
		{
			minTxt = "0";
		}
		minTxt+= time.Minutes;
		
		
		if (time.Seconds < 10) {
			secTxt = "0";
		}
		secTxt+=  time.Seconds;
		
		// The hour field is dropped below one hour: 90 seconds left gives "01 : 30", and 65
		// minutes gives "01 : 05 : 00".
		if(time.Hours == 0)
		{
			timeTxt+= minTxt + " : " + secTxt;
		}
		else
		{
			timeTxt+= hourTxt +" : " + minTxt + " : " + secTxt;
		}
		
		return timeTxt;
	}

}
