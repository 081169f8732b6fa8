/*
 * Keeps a repeating interval on Unity's Time.time. Start sets the interval and the start point,
 * and checkTimer, polled by the caller, returns true each time the interval has passed. Pause and
 * Resume shift the start point so that paused time is left out, and a timed Pause ends by itself
 * on the first checkTimer call after its delay has run.
 */
using UnityEngine;

public class CTimer{

	float m_StaticStartTime = 0f;

	public float m_StartTime;
	public float m_PauseTime;
	public float m_PauseDelay;


	bool m_bIsPlaying=false;

	int m_Fps = 1;
	public float m_Spf = 1;
	public CTimer(){
	}

	public CTimer(int time, bool bIsPlay = true){
		Start (time);
		if (!bIsPlay) {
			Stop();
		}
	}

	public CTimer(float time, bool bIsPlay = true){
		Start (time);
		if (!bIsPlay) {
			Stop();
		}
	}

	public bool bIsPlaying{
		get{return m_bIsPlaying;}
	}

	public void Start(){
		m_bIsPlaying = true;
		m_StartTime = Time.time;
		m_StaticStartTime = Time.time;
	}
	/// <summary>
	/// The argument here is a rate, so 4 gives an interval of 0.25 seconds, while the float
	/// overload takes the interval itself.
	/// </summary>
	public void Start(int spf){
		m_bIsPlaying = true;
		m_StartTime = Time.time;
		m_StaticStartTime = Time.time;

		m_Spf = 1.0f / spf;
		m_Fps = spf;
	}

	public void Start(float time){
		m_bIsPlaying = true;
		m_StartTime = Time.time;
		m_StaticStartTime = Time.time;
		m_Spf = time;
		m_Fps = (int)(1.0f/time);
	}

	public void SetSpeed(float time)
	{
		m_Spf = time;
		m_Fps = (int)(1.0f/time);
	}



	public void Stop(){
		m_bIsPlaying = false;
	}

	public void Pause(float time){
		if (time == 0) {
			return;
		}
		m_PauseDelay = time;
		m_bIsPlaying = false;
		m_PauseTime = Time.time;
	}

	public void Pause(){
		m_bIsPlaying = false;
		m_PauseTime = Time.time;
		m_PauseDelay = 0;
	}

	public float PlayTime{
		get{return  m_StaticStartTime;}
	}

	public void Resume(){
		if (m_bIsPlaying) {
			return;
		}
		// For a plain Pause the delay is 0, so the start moves by the whole paused time and
		// elapsed picks up where it stopped.
		m_StartTime += Time.time - m_PauseTime - m_PauseDelay;
		m_StaticStartTime += Time.time - m_PauseTime;
		m_PauseTime = 0;
		m_PauseDelay = 0;
		m_bIsPlaying = true;
	}
	
	public int FPS{
		get{ return m_Fps;}
		set{ m_Spf = 1.0f/value;
			m_Fps = value;}
	}

	/// <summary>
	/// 틱을 체크하다 true를 반환해줍니다 
	/// 틱을 체크하고 아닐시에 퍼즈타임이 체크중이면 일시정지 해제
	/// </summary>
	public bool checkTimer(){
		float elapsed = Time.time - m_StartTime;

		if (!m_bIsPlaying) {
			if(m_PauseDelay != 0){
				float pausedFor = Time.time - m_PauseTime;
				if(pausedFor > m_PauseDelay){
					Resume ();
				}
			}
		
			return false;
		}

			
		if (elapsed >= m_Spf) {
			// Carrying the excess keeps ticks on schedule: with interval 0.5, start 10 and now
			// 10.7, the new start is 10.5. Only one true is returned even if several intervals
			// have passed.
			float remaining = elapsed - m_Spf;
			m_StartTime = Time.time - remaining;
			return true;				
		}
		return false;
	}
}
