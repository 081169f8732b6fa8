using System;
using GooglePlayGames;

// Google Play Games for the game: sign-in, leaderboard, achievements and the cloud save.
public class CGoogleManager
{
	public static CGoogleManager Instance = new CGoogleManager();

	// Two saved games: the player's own (Save/Load) and the automatic one (AutoSave/Rapair, "restore").
	const string SAVE_NAME = "lancer_save";
	const string AUTOSAVE_NAME = "lancer_autosave";

	/// <summary>
	/// Set only from the sign-in result. While it is false, the score, achievement and cloud-save
	/// calls do nothing or answer false.
	/// </summary>
	public bool bIsConnected;

	// At the start: signs in once, quietly.
	public void Init()
	{
		Login(null);
	}

	public void Login(Action<bool> callback)
	{
		PlayGamesPlatform.Instance.Authenticate((result) =>
		{
			bIsConnected = result;
			if (callback != null) callback(result);
		});
	}

	public string GetName()
	{
		return PlayGamesPlatform.Instance.localUserName;
	}

	public string GetID()
	{
		return PlayGamesPlatform.Instance.localUserId;
	}

	public void SendHighScore(long score)
	{
		if (!bIsConnected) return;
		PlayGamesPlatform.Instance.ReportScore(score, google.GPGSIds.leaderboard_high_score, null);
	}

	// The ids CGameData.CalAchievement clears.
	public void UnlockAchievement(string achievementId)
	{
		if (!bIsConnected) return;
		PlayGamesPlatform.Instance.UnlockAchievement(achievementId, null);
	}

	/// <summary>
	/// The two UI calls do not check the sign-in.
	/// </summary>
	public void ShowLeaderboardUI()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public void ShowAchievementsUI()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	// At chapter milestones and stage ends, without an answer.
	public void AutoSave()
	{
		if (!bIsConnected) return;
		PlayGamesPlatform.Instance.SaveGame(AUTOSAVE_NAME, CGameData.Instance.ToByteArray(), null);
	}

	/// <summary>
	/// The callback must not be null, here and in Load and Rapair: when not signed in, it is called
	/// at once with false.
	/// </summary>
	public void Save(Action<bool> callback)
	{
		if (!bIsConnected)
		{
			callback(false);
			return;
		}
		PlayGamesPlatform.Instance.SaveGame(SAVE_NAME, CGameData.Instance.ToByteArray(), callback);
	}

	public void Load(Action<bool> callback)
	{
		LoadGame(SAVE_NAME, callback);
	}

	// Restores the automatic save.
	public void Rapair(Action<bool> callback)
	{
		LoadGame(AUTOSAVE_NAME, callback);
	}

	void LoadGame(string name, Action<bool> callback)
	{
		if (!bIsConnected)
		{
			callback(false);
			return;
		}
		PlayGamesPlatform.Instance.LoadGame(name, (result, data) =>
		{
			// The loaded data is applied only on success, and before the callback runs, so the
			// callback sees the new data.
			if (result) CGameData.Instance.ChangeData(data);
			callback(result);
		});
	}
}
