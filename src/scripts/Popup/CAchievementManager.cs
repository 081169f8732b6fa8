using System.Collections.Generic;
using System.IO;

// The achievements: their table, which are cleared and whose reward was taken, saved with the game.
public class CAchievementManager
{
	public enum eRewardType
	{
		GEM,
		RUNE
	}

	public class CAchieveClearInfo
	{
		public bool bIsCleared;
		public bool bIsTakedReward;
	}

	public class CAchievementInfo
	{
		public string KorName;
		public string EngName;
		public int RewardCnt;
		public eRewardType RewardType;
		public CAchieveClearInfo AchieveClearInfo;
	}

	public class CClearInfo
	{
		public CAchievementInfo AchievementInfo;
	}

	public static CAchievementManager Instance = new CAchievementManager();

	public List<CClearInfo> m_ClearInfoList = new List<CClearInfo>();

	public void LoadCSVData()
	{
		throw new System.NotImplementedException();
	}

	public void Clear(string achievementId)
	{
		throw new System.NotImplementedException();
	}

	public void Save(BinaryWriter fp)
	{
		throw new System.NotImplementedException();
	}

	public void Load(BinaryReader fp, bool bIsUseReward, int version)
	{
		throw new System.NotImplementedException();
	}
}
