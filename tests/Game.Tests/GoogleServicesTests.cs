using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The game's Google Play services (CGoogleManager): sign-in, the two cloud saved games, the leaderboard.
public class GoogleServicesTests
{
	static string Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gpg-" + Path.GetRandomFileName());
		Engine.Reset(dir);
		PlayGamesPlatform.Reset();
		PlayGamesPlatform.SignInSucceeds = true;
		CGoogleManager.Instance = new CGoogleManager();
		typeof(CGameData).GetField("m_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		CStaticValues.m_UIPage = new GameObject("uiPage").AddComponent<CUIPage>();
		return dir;
	}

	// J17: a cloud load after the local state changed gives the saved state back; restore gives the auto-save.
	[Fact]
	public void CloudLoadGivesBackThePlayersSaveAndRestoreTheAutoSave()
	{
		global::Fresh.Game();
		Engine.LoadScene("loading");
		global::Fresh.Type("frames 60", "click MapManager OnGoToCampBtn", "frames 150");
		CGameData.Instance.m_OpendThemeCnt = 10;
		CGoogleManager.Instance.AutoSave();
		CGameData.Instance.m_OpendThemeCnt = 20;
		bool saved = false, loaded = false, restored = false;
		CGoogleManager.Instance.Save(r => saved = r);
		CGameData.Instance.m_OpendThemeCnt = 30;

		CGoogleManager.Instance.Load(r => loaded = r);
		Assert.True(saved && loaded);
		Assert.Equal(20, CGameData.Instance.m_OpendThemeCnt);
		CGoogleManager.Instance.Rapair(r => restored = r);
		Assert.True(restored);
		Assert.Equal(10, CGameData.Instance.m_OpendThemeCnt);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BeforeSignInOrAfterAFailedOneTheCloudIsRefusedThroughTheCallbacks()
	{
		string dir = Fresh();
		PlayGamesPlatform.SignInSucceeds = false;
		CGameData.Instance.m_OpendThemeCnt = 7;
		int answers = 0;
		CGoogleManager.Instance.Load(r => answers += r ? 100 : 1);
		CGoogleManager.Instance.Init();
		Assert.False(CGoogleManager.Instance.bIsConnected);
		CGoogleManager.Instance.Rapair(r => answers += r ? 100 : 1);
		CGoogleManager.Instance.Save(r => answers += r ? 100 : 1);
		CGoogleManager.Instance.AutoSave();
		PlayGamesPlatform.SignInSucceeds = true;

		Assert.Equal(3, answers);
		Assert.Equal(7, CGameData.Instance.m_OpendThemeCnt);
		Assert.False(Directory.Exists(Path.Combine(dir, "gpg")));
	}

	[Fact]
	public void TheHighScoreReachesTheLeaderboardOnceSignedIn()
	{
		Fresh();
		CGoogleManager.Instance.SendHighScore(5);
		Assert.Empty(PlayGamesPlatform.Instance.Scores);
		CGoogleManager.Instance.Login(null);
		CGoogleManager.Instance.SendHighScore(41);
		Assert.Equal(41, PlayGamesPlatform.Instance.Scores[google.stroyboard.leaderboard_high_score]);
	}
}
