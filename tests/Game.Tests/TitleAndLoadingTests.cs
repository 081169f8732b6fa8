using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The loading screen (J1), the back key (J19) and the title's world map (J2), driven through the start.
public class TitleAndLoadingTests : IDisposable
{
	readonly StringWriter m_Printed = new StringWriter();

	public TitleAndLoadingTests() { Engine.Out = m_Printed; }

	public void Dispose()
	{
		Engine.Out = Console.Out;
		Engine.Language = SystemLanguage.English;
	}

	// A new player in the title.
	static string Title()
	{
		string dir = Fresh.Game();
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
		return dir;
	}

	// The game started again on the same data folder.
	static void Restart(string dir)
	{
		foreach (Type type in new[] { typeof(CGameData), typeof(CHeroInfo) })
			type.GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameStart.Init(dir, Engine.DefaultSeed);
		Engine.LoadScene("loading");
		Fresh.Type("frames 60");
	}

	static float X(string name) { return Engine.Find(name).transform.localPosition.x; }

	// J1: what the player had (gold, gems, runes, chapter) is there at the next start.
	[Fact]
	public void TheSaveIsLoadedAtTheNextStart()
	{
		string dir = Title();
		CGameData.Instance.Money = 777;
		CGameData.Instance.m_OpendThemeCnt = 5;
		Fresh.Type("click MapManager OnRightBtnClick", "click MapManager OnRightBtnClick", "click m_GiftBtn");	// the gift saves

		Restart(dir);
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(777, CGameData.Instance.Money);
		Assert.Equal(500, CGameData.Instance.Cash);
		Assert.Equal(550, CGameData.Instance.ArtiGem);
		Assert.Contains("MapManager/m_ChapterNameObj label \"CHAPTER 3\\nDESERT\"", Engine.Screen());
		Assert.Empty(Engine.Exceptions);
	}

	// J1: a save whose checksum doesn't match, or with gems at the anti-cheat bound, stops on the popup; OK quits.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ATamperedOrCheatedSaveStopsOnThePopupWhoseOkQuits(bool tampered)
	{
		string dir = Title();
		if (tampered)
			File.WriteAllBytes(Path.Combine(dir, "whatthefuck1.dat"), BitConverter.GetBytes(12L));
		else
		{
			CGameData.Instance.Cash = 1000000;
			CGameData.Instance.Save();
		}

		Restart(dir);
		Assert.Equal("loading", Engine.SceneName);
		Assert.Equal(new Vector3(0, 265), Engine.Find("m_PopupObj").transform.localPosition);
		Assert.Contains("[analytics] 사기꾼", m_Printed.ToString());
		Fresh.Type("click m_OkBtn");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	// J19 in the title: the back key closes an open panel or popup first, then asks to quit; OK quits.
	[Fact]
	public void TheBackKeyInTheTitleClosesWhatIsOpenThenAsksToQuit()
	{
		Title();
		Fresh.Type("click m_RunBtn", "key escape", "frames 2");
		Assert.Equal(-10000, X("m_RunModeExplainObj"));
		Fresh.Type("click m_GiftBtn", "key escape", "frames 10");
		Assert.Equal(-10000, X("NormalPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("QuitPopup"));
		Assert.Contains("UI Root/QuitPopup/m_ExitLabelObj label \"Are you sure you want to quit?\"", Engine.Screen());
		Fresh.Type("click QuitPopup OnOK");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Exceptions);
	}

	// J19 in the camp: an open popup closes (its HideByEscKey says so), then the quit popup offers the title.
	[Fact]
	public void TheBackKeyInTheCampClosesThePopupThenOffersTheTitle()
	{
		Title();
		Fresh.Type("click MapManager OnGoToCampBtn", "frames 125", "click CUIPage OnHomeChecked", "click homePage OnCreditBtnClick", "frames 10");
		Assert.Equal(0, X("CCreditPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(-10000, X("CCreditPopup"));
		Assert.Equal(-10000, X("QuitPopup"));
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("QuitPopup"));
		Assert.Contains("UI Root/QuitPopup/m_ExitLabelObj label \"Would you like to go to the chapter selection?\"", Engine.Screen());
		Fresh.Type("click QuitPopup OnOK", "frames 10");
		Assert.Equal("title_1", Engine.SceneName);
		Assert.Equal(-10000, X("QuitPopup"));
		Assert.Empty(Engine.Exceptions);
	}

	// J19 in a stage: the back key opens the options, and closes them again.
	[Fact]
	public void TheBackKeyInAStageOpensAndClosesTheOptions()
	{
		Title();
		Fresh.Type("click MapManager OnStartMoveToEnd", "frames 125");
		for (int i = 0; i < 300 && (CStaticValues.m_Hero.m_bIsNewGameActing || CStaticValues.m_Hero.Pos < 0); i++)
			Engine.Frame();
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(0, X("COptionPopup"));
		Assert.Contains("UI Root/COptionPopup/m_TitleLabelObj label \"PAUSE\"", Engine.Screen());
		Fresh.Type("key escape", "frames 10");
		Assert.Equal(-10000, X("COptionPopup"));
		Assert.Empty(Engine.Exceptions);
	}
}
