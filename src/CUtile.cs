using UnityEngine;
using System;
using System.Text;

public static class  CUtile  {
	
	/// <summary>
	/// int의 인디언 방식을  여기는 방식으로 인코딩,디코딩 합니다.
	/// </summary>
	public static int EncodingAndDecodingInt(int data)
	{
		byte[] dataBuffer = new byte[4];
		
		dataBuffer = BitConverter.GetBytes(data);
		
		//0123 -> 2301
		byte temp;
		// Swaps bytes 0 with 2 and 1 with 3, which exchanges the two 16-bit halves, so applying it
		// twice returns the input. For example, 0x12345678 becomes 0x56781234 on either byte
		// order.
		temp = dataBuffer[3];
		dataBuffer[3]= dataBuffer[1];
		dataBuffer[1]= temp;
		
		temp = dataBuffer[0];
		dataBuffer[0]= dataBuffer[2];
		dataBuffer[2]= temp;
		
		
		//2301 -> int
		return BitConverter.ToInt32(dataBuffer,0);
	}
	
	/// <summary>
	/// 밀리코드의 차이를 TimeSpan으로 변환합니다.
	/// </summary>
	public static TimeSpan TimeByTick(this ulong miliGoal, ulong miliCur) 
	{
		long timeSpan = (long)(miliGoal - miliCur);

		if (timeSpan < 0)  
			return  new TimeSpan(0);   
		return new TimeSpan(timeSpan);
	}
	
	/// <summary>
	/// 틱 코드의 차이를 TimeSpan으로 변환합니다.
	/// </summary>
	public static TimeSpan TimeByTicks(this ulong ticksGoal, ulong ticksCur) 
	{
		// The ulong difference wraps when cur is past goal. The cast makes it negative, and that
		// is clamped to zero.
		long timeSpan = (long)(ticksGoal - ticksCur);
		
		if (timeSpan < 0)  
			return  new TimeSpan(0);   
		return new TimeSpan(timeSpan);
	}

	/// <summary>
	///현재 시간으로부터 특정 시간까지의 거리를 초단위로 반환합니다
	/// </summary>
	public static double GetSecondsFromNow(int hour, int min, int sec)
	{
		// The date is ignored, so a time already passed today gives a negative value. For example,
		// 12:30:00 asked at 13:00:00 gives -1800.
		return ( new TimeSpan(hour, min, sec).TotalSeconds- new TimeSpan(DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second).TotalSeconds);
	}

	/// <summary>
	///입력된 시간을 초단위로 반환합니다
	/// </summary>
	public static double GetSecond(int hour ,int min,int sec)
	{
		return new TimeSpan(hour,min,sec).TotalSeconds;
	}

	/// <summary>
	/// 넣어주신 인자값과   TickCount()의 인자값과 동일한 값을 반환합니다.
	/// </summary>
	public static long GetTickCount(int hour ,int min,int sec)
	{
		// The cast applies before the multiply. At 10,000 ticks per millisecond, 0:05:00 gives
		// 3,000,000,000, the same as GetTicks.
		return (long)new TimeSpan(hour,min,sec).TotalMilliseconds*10000;
	}
	
	/// <summary>
	/// 현재 시간을 기준으로 Tick을 반환합니다
	/// </summary>
	public static long GetCurTicks()
	{
		// The sub-second part is dropped, so the value steps by 10,000,000 ticks.
		return GetTicksNow( DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
	}
	
	/// <summary>
	///오늘 날짜와 입력된 시간을 Tick으로 반환합니다
	/// </summary>
	public static long GetTicksNow( int hour, int min, int sec)
	{
		return DateTime.Today.Add(new TimeSpan(hour,min,sec)).Ticks;
	}
	
	/// <summary>
	/// 넣어주신 인자값과   TickCount()의 인자값과 동일한 값을 반환합니다.
	/// </summary>
	public static long GetTicks(int hour ,int min,int sec)
	{
		return new TimeSpan(hour,min,sec).Ticks;
	}
	
	/// <summary>
	/// 입력된 값에 대한 TimeSpan을 반환합니다.
	/// </summary>
	public static TimeSpan GetTimeSpan(int hour ,int min,int sec)
	{
		return new TimeSpan(hour,min,sec);
	}
	
	/// <summary>
	/// 입력된 값을 시간(TimeSpan)으로 리턴합니다
	/// </summary>
	public static TimeSpan GetTimeSpanByTick(long tick)
	{
		return new TimeSpan(tick);
	}	

	/// <summary>
	/// 입력된 Tick을 TimeSpan으로 리턴합니다
	/// </summary>
	public static TimeSpan GetTimeSpanTick(long milisec)
	{
		// The argument is used as 100-nanosecond ticks.
		return new TimeSpan(milisec);
	}

	//숫자에 콤마 붙여줍니다..
	public static string GetCommaNumber<T>(T number)
	{
		// "n0" adds the current culture's group separators and no decimals, so 1234567 gives
		// "1,234,567" under English cultures.
		return  string.Format ("{0:n0}", number);
	}
}
