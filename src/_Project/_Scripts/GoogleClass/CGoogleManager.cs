using System;

// Google Play Games for the game: sign-in, leaderboard, achievements and the cloud save.
public class CGoogleManager
{
	public static CGoogleManager Instance = new CGoogleManager();

	public bool bIsConnected;

	public void Init()
	{
		throw new NotImplementedException();
	}

	public void Login(Action<bool> callback)
	{
		throw new NotImplementedException();
	}

	public string GetName()
	{
		throw new NotImplementedException();
	}

	public string GetID()
	{
		throw new NotImplementedException();
	}

	public void SendHighScore(long score)
	{
		throw new NotImplementedException();
	}

	public void ShowLeaderboardUI()
	{
		throw new NotImplementedException();
	}

	public void ShowAchievementsUI()
	{
		throw new NotImplementedException();
	}

	public void AutoSave()
	{
		throw new NotImplementedException();
	}

	public void Save(Action<bool> callback)
	{
		throw new NotImplementedException();
	}

	public void Load(Action<bool> callback)
	{
		throw new NotImplementedException();
	}

	public void Rapair(Action<bool> callback)
	{
		throw new NotImplementedException();
	}
}
