// Follows the auto-spider kill count (CGameData.m_AutoSpiderKillCnt) after it changes.
public class CAutoSpiderManager
{
	public static CAutoSpiderManager Instance = new CAutoSpiderManager();

	public void Invalidate()
	{
		throw new System.NotImplementedException();
	}
}
