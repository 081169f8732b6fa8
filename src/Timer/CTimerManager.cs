/*
 * Holds a pool of 30 one-shot timers. Init fills the pool, Add starts a free timer with a
 * callback, and Update, each frame, fires the expired timers and returns them to the pool. A timer
 * sits in the open list while free and in the closed list while running.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTimerManager : MonoBehaviour {
	public delegate void noReturnNoArg();

	class CTimerInfo{
		noReturnNoArg m_Function = null;
		CTimer m_Timer = new CTimer();

		public void Start(float time, noReturnNoArg func ){
			m_Timer.Start (time);
			m_Function = func;
		}

		public  bool Update(){
			
			if(m_Timer.checkTimer())
			{
				m_Timer.Stop ();
				if(m_Function!= null)
				{
					m_Function();
				}
				return true;
			}
			return false;
		}

		public void Reset(){
			m_Timer.Stop ();
			m_Function = null; 
		}

	}

	List<CTimerInfo> m_TimerList = new List<CTimerInfo>();

	List<CTimerInfo> m_CloseTimer = new List<CTimerInfo>();
	List<CTimerInfo> m_OpenTimer = new List<CTimerInfo>();
	List<CTimerInfo> m_TInfoForRemove = new List<CTimerInfo>();  


	public void Init(){
		for (int i = 0; i < 30; ++i) {
			CTimerInfo info = new CTimerInfo();
			m_TimerList.Add(info);
		}
		Reset ();
	}

	void Reset(){
		m_CloseTimer = new List<CTimerInfo> ();
		m_OpenTimer = new List<CTimerInfo> ();

		for (int i = 0; i < m_TimerList.Count; ++i) {
			m_OpenTimer.Add(m_TimerList[i]);
			m_TimerList[i].Reset();
		}
	}

	public void Add(float time, noReturnNoArg func){
		// With no free slot, as before Init or with 30 timers running, the request is dropped.
		if (m_OpenTimer.Count == 0) {
			return;
		}
		else
		{
			CTimerInfo info =  m_OpenTimer[0];
			info.Start(time,func);
			m_CloseTimer.Add(info);
			m_OpenTimer.Remove(info);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;

		m_TInfoForRemove.Clear ();
		//순회하면서 타임을 처리 시작 하고 삭제할 리스트에 중복 될 염려가 있으므로 바로 리스트에 추가합니다.
		 
		for (i=0;i<m_CloseTimer.Count;++i) {
			// Fired timers are collected and moved after the loop, because removing from
			// m_CloseTimer while indexing it would skip entries.
			if(m_CloseTimer[i].Update())
			{
				m_TInfoForRemove.Add(m_CloseTimer[i]);
			}

		}   

		//처리되었다면 삭제합니다.
		for (i = 0; i < m_TInfoForRemove.Count; ++i) {

			m_OpenTimer.Add (m_TInfoForRemove[i]);
			m_CloseTimer.Remove(m_TInfoForRemove[i]);
		}
	}
}
