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
		public bool bIsUnlocked;	// sent to Google Play: one cleared while signed out is sent again once signed in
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

	private Dictionary<string, CAchieveClearInfo> m_ClearInfoById = new Dictionary<string, CAchieveClearInfo>();

	// Reads Resources/achievementData/achievement: Google id, Korean name, English name, reward (GEM or RUNE), reward count.
	public void LoadCSVData()
	{
		m_ClearInfoList.Clear();
		m_ClearInfoById.Clear();

		foreach (string[] row in CCSVDataLoader.Load("achievementData/achievement"))
		{
			CAchievementInfo info = new CAchievementInfo();
			info.KorName = row[1];
			info.EngName = row[2];
			// An unknown reward name, a count that isn't a number, or a row with fewer than five
			// fields throws, and the rows read before it stay loaded.
			info.RewardType = (eRewardType)System.Enum.Parse(typeof(eRewardType), row[3]);
			info.RewardCnt = System.Convert.ToInt32(row[4]);
			info.AchieveClearInfo = new CAchieveClearInfo();

			CClearInfo clearInfo = new CClearInfo();
			clearInfo.AchievementInfo = info;
			m_ClearInfoList.Add(clearInfo);
			// When an id is repeated, Clear reaches only the last row with that id.
			m_ClearInfoById[row[0]] = info.AchieveClearInfo;
		}
	}

	public void Clear(string achievementId)
	{
		CAchieveClearInfo info;
		// An unknown id does nothing. An achievement cleared while not connected is sent to Google
		// Play again on each later call.
		if (m_ClearInfoById.TryGetValue(achievementId, out info) && (!info.bIsCleared || !info.bIsUnlocked))
		{
			info.bIsCleared = true;
			info.bIsUnlocked = CGoogleManager.Instance.bIsConnected;
			CGoogleManager.Instance.UnlockAchievement(achievementId);
		}
	}

	public void Save(BinaryWriter fp)
	{
		// Flags are stored by table position, so reordering the CSV moves saved progress to other
		// achievements. bIsUnlocked is not saved.
		fp.Write(m_ClearInfoList.Count);
		for (int n = 0; n < m_ClearInfoList.Count; ++n)
		{
			fp.Write(m_ClearInfoList[n].AchievementInfo.AchieveClearInfo.bIsCleared);
			fp.Write(m_ClearInfoList[n].AchievementInfo.AchieveClearInfo.bIsTakedReward);
		}
	}

	// bIsUseReward: a cloud save loaded after a reward was taken here (CGameData); what was cleared and taken here stays so, a reward is never taken twice.
	public void Load(BinaryReader fp, bool bIsUseReward, int version)
	{
		int nCnt = fp.ReadInt32();
		for (int n = 0; n < nCnt; ++n)
		{
			bool bIsCleared = fp.ReadBoolean();
			bool bIsTakedReward = fp.ReadBoolean();
			// Entries past the end of the table are still read, so the stream stays in step.
			if (n >= m_ClearInfoList.Count)
				continue;

			CAchieveClearInfo info = m_ClearInfoList[n].AchievementInfo.AchieveClearInfo;
			// With bIsUseReward, a flag that is true either here or in the save ends up true.
			info.bIsCleared = bIsCleared || (bIsUseReward && info.bIsCleared);
			info.bIsTakedReward = bIsTakedReward || (bIsUseReward && info.bIsTakedReward);
		}
	}
}
