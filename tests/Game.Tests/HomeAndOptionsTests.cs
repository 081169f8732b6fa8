using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The camp's home page (links, leaderboard, achievements, credits, feedback), the coupon, the cloud save and the options.
public class HomeAndOptionsTests
{
	// A new player in the camp, on the home page; what the game prints is kept.
	static StringWriter Camp(bool signIn = true, string coupons = null)
	{
		// The coupons file goes into the new data folder before the loading scene. The sign-in
		// result is set before the start signs in, then put back to true so later sign-ins
		// succeed.
		string dir = Fresh.Game();
		if (coupons != null) File.WriteAllText(Path.Combine(dir, "coupons.txt"), coupons);
		PlayGamesPlatform.SignInSucceeds = signIn;
		StringWriter log = new StringWriter();
		Engine.Out = log;
		Engine.LoadScene("loading");
		Fresh.Type("frames 60", "click MapManager OnGoToCampBtn", "frames 150", "click CUIPageTab4", "frames 5");
		PlayGamesPlatform.SignInSucceeds = true;
		return log;
	}

	static string Message()
	{
		return Engine.Find("CNormalPopup/m_LabelObj").GetComponent<UILabel>().text;
	}

	static void Done()
	{
		// Printing goes back to the console, so a later test's output doesn't land in this test's
		// writer.
		Engine.Out = Console.Out;
		Assert.Empty(Engine.Exceptions);
	}

	// The leaderboard, the rate and community links, the credits with the version, the feedback form in the web view.
	[Fact]
	public void TheHomePageOpensTheLeaderboardLinksCreditsAndTheFeedbackForm()
	{
		StringWriter log = Camp();
		Fresh.Type("click homePage OnHightScoreClick", "click homePage OnRateBtnClick", "click homePage OnOcBtnClick",
			"click homePage OnCreditBtnClick", "click CCreditPopup OnDevBtnClick", "click homePage OnMadangClick", "frames 5");
		// With the Korean setting, the feedback and rate buttons open the other form and link
		// printed below.
		CGameData.Instance.m_bIsKorean = true;
		Fresh.Type("click homePage OnMadangClick", "click homePage OnRateBtnClick");

		string printed = log.ToString();
		Assert.Contains("[gpg] leaderboards:", printed);
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.lancerattack", printed);
		Assert.Contains("[url] http://social.example/lancerattack", printed);
		Assert.Contains("[url] http://facebook.com/example.developer", printed);
		Assert.Contains("[webview] https://docs.google.com/forms/d/FEEDBACK_FORM_ID_EN/viewform?usp=send_form", printed);
		Assert.Contains("[webview] https://docs.google.com/forms/d/FEEDBACK_FORM_ID_KO/viewform?usp=send_form", printed);
		Assert.Contains("[url] https://chat.example/lancerattack", printed);
		Assert.Contains("UI Root/CCreditPopup/m_VerLabelObj label \"ver " + CConstValues.VER + "\"", Engine.Screen());
		Done();
	}

	// A cleared achievement's reward (gems or rune stones) is taken once; one not cleared can't be taken.
	[Fact]
	public void AClearedAchievementPaysItsGemsOrRuneStonesOnce()
	{
		StringWriter log = Camp();
		// Ten opened themes clear the chapter-10 achievement, and a second achievement is cleared
		// by its id.
		CGameData.Instance.m_OpendThemeCnt = 10;
		CGameData.Instance.CalAchievement();
		CAchievementManager.Instance.Clear("CgkImcTVpekdEAIQMQ");
		CGameData.Instance.m_bIsKorean = true;
		Fresh.Type("click homePage OnAchievementBtnclick", "frames 5");
		Assert.Contains("UI Root/CAchievementPopup/Items0/m_NameObj label \"챕터 10 돌파\"", Engine.Screen());

		// The two cleared rewards add 20 gems and 10 rune stones to the starting 500 each. The
		// second click on Items0 adds nothing.
		Fresh.Type("click CAchievementPopup/Items0/m_BtnObj", "click CAchievementPopup/Items0/m_BtnObj",
			"click CAchievementPopup/Items32/m_BtnObj", "click CAchievementPopup/Items1/m_BtnObj", "click CAchievementPopup OnGoogleBtnClick");
		Assert.Equal(520, CGameData.Instance.Cash);
		Assert.Equal(510, CGameData.Instance.ArtiGem);
		Assert.True(CAchievementManager.Instance.m_ClearInfoList[0].AchievementInfo.AchieveClearInfo.bIsTakedReward);
		Assert.Contains("[gpg] achievements: CgkImcTVpekdEAIQAQ, CgkImcTVpekdEAIQMQ", log.ToString());
		Done();
	}

	// Before the sign-in, the Google buttons ask for it; the home page's login button signs in (or says it failed);
	// an achievement cleared before it reaches Google Play after it.
	[Fact]
	public void BeforeLoginTheGoogleButtonsAskForItAndTheLoginButtonSignsIn()
	{
		StringWriter log = Camp(signIn: false);
		CGameData.Instance.m_OpendThemeCnt = 10;
		CGameData.Instance.CalAchievement();
		// While signed out, each button shows the login message, and the achievement popup stays
		// off-screen at -10000.
		foreach (string button in new[] { "OnHightScoreClick", "OnAchievementBtnclick", "OnCloudBtnClick", "OnCouponBtnClick" })
		{
			Fresh.Type("click homePage " + button, "frames 5");
			Assert.Equal("Google login is required..", Message());
			Assert.Equal(-10000, Engine.Find("CAchievementPopup").transform.localPosition.x);
			Fresh.Type("click CNormalPopup OnOkClick");
		}
		// The login button follows the sign-in result: failed first, then succeeded.
		PlayGamesPlatform.SignInSucceeds = false;
		Fresh.Type("click m_GoogleBtn");
		Assert.Equal("Google Login failed.", Message());
		PlayGamesPlatform.SignInSucceeds = true;
		Fresh.Type("click CNormalPopup OnOkClick", "click m_GoogleBtn");
		Assert.Equal("Google Login succeeded.", Message());
		// After the sign-in, the achievement cleared while signed out is sent to Google Play.
		CGameData.Instance.CalAchievement();
		Assert.Contains("[gpg] achievement CgkImcTVpekdEAIQAQ unlocked", log.ToString());
		Fresh.Type("click CNormalPopup OnOkClick", "click homePage OnAchievementBtnclick", "frames 5");
		Assert.Equal(0, Engine.Find("CAchievementPopup").transform.localPosition.x);
		Done();
	}

	// Typed coupon keys, then OK: the server's answer comes back in a later frame.
	static void Redeem(string keys)
	{
		Fresh.Type("click homePage OnCouponBtnClick", "frames 5");
		foreach (char key in keys) Fresh.Type("click " + key);
		Fresh.Type("click couponPopup OnOk");
		// The answer comes in a later frame. This waits up to 300 frames while the popup still
		// shows the waiting text.
		for (int i = 0; i < 300 && Message() == "It is in communication."; i++) Engine.Frame();
	}

	// A typed code grants its gems, rune stones or the endless auto-spider once; a used code is refused.
	[Fact]
	public void ACouponGrantsItsGoodsOnceAndAUsedCodeIsRefused()
	{
		Camp(coupons: "AB10 30\nRUNE7 -7\nSPIDER 200000\n");
		// Delete removes only the last key, so A, B, 9 becomes "AB".
		Fresh.Type("click homePage OnCouponBtnClick", "frames 5", "click A", "click B", "click 9", "click couponPopup OnDelete");
		Assert.Equal("AB", Engine.Find("couponPopup/m_CouponLabelObj").GetComponent<UILabel>().text);
		// Of 21 more keys only 18 are kept: the code stops at 20 characters.
		for (int i = 0; i < 21; i++) Fresh.Type("click X");
		Assert.Equal(new string('X', 18), Engine.Find("couponPopup/m_CouponLabelObj").GetComponent<UILabel>().text.Substring(2));

		// 30 gems on 500 make 530. RUNE7 ends at 507 rune stones. The endless spider is stored as
		// -1.
		Redeem("AB10");
		Assert.Equal("Gem has acquired 30", Message());
		Redeem("RUNE7");
		Redeem("SPIDER");
		Assert.Equal("Infinity Auto catching spider", Message());
		Redeem("AB10");
		Assert.Equal("The coupon number is already used.", Message());
		Assert.Equal(530, CGameData.Instance.Cash);
		Assert.Equal(507, CGameData.Instance.ArtiGem);
		Assert.Equal(-1, CGameData.Instance.m_AutoSpiderKillCnt);
		Done();
	}

	// An empty code just closes the popup; signed out meanwhile, OK asks for the login and sends nothing.
	[Fact]
	public void AnEmptyCodeClosesThePopupAndSignedOutOkAsksForTheLogin()
	{
		Camp(coupons: "AB12 30\n");
		// OK with nothing typed sends nothing: the message stays empty and the popup moves
		// off-screen.
		Fresh.Type("click homePage OnCouponBtnClick", "frames 5", "click couponPopup OnOk", "frames 10");
		Assert.Equal("", Message());
		Assert.Equal(-10000, Engine.Find("couponPopup").transform.localPosition.x);
		// Signed out after opening, OK asks for the login, and the gems stay at 500.
		CGoogleManager.Instance.bIsConnected = false;
		Redeem("AB12");
		Assert.Equal("Google login is required..", Message());
		Assert.Equal(500, CGameData.Instance.Cash);
		Done();
	}

	// Saved to the cloud, the state comes back on load and the pages show it; load and restore then cool down
	// for ten minutes.
	[Fact]
	public void ACloudLoadBringsTheSavedStateBackAndThenCoolsDown()
	{
		StringWriter log = Camp();
		// The 500 gems are saved. Setting 900 afterwards shows that the load really brings back
		// 500.
		Fresh.Type("click homePage OnCloudBtnClick", "frames 5", "click CCloudPopup OnSaveClick", "frames 5");
		Assert.Equal("It was successfully saved", Message());
		CGameData.Instance.Cash = 900;
		Fresh.Type("click CNormalPopup OnOkClick", "click homePage OnCloudBtnClick", "frames 5", "click m_LoadBntObj", "click CNormalPopup OnOkClick", "frames 5");

		Assert.Equal("It succeeded in Load", Message());
		Assert.Equal(500, CGameData.Instance.Cash);
		Assert.Contains("CharactorLayer/Hero/m_GemLabelObj label \"500\"", Engine.Screen());
		// The cooldown shows 10 : 00, or 09 : 5x if a second passed.
		Assert.Matches("^(10 : 00|09 : 5.)$", Engine.Find("CCloudPopup/m_LoadLabelObj").GetComponent<UILabel>().text);
		Fresh.Type("click CNormalPopup OnOkClick", "click homePage OnCloudBtnClick", "frames 5");
		Assert.False(Engine.Click("m_LoadBntObj") || Engine.Click("m_AutoLoadBtnObj"));
		// Moving the start ten minutes back ends the load cooldown, and five frames let the popup
		// notice.
		CGameData.Instance[CGameData.eCloudTimer.LOAD].m_StartTime -= CUtile.GetTicks(0, 10, 0);	// ten minutes on, load comes back
		Fresh.Type("frames 5");
		CGameData.Instance[CGameData.eCloudTimer.AUTOLOAD].m_StartTime -= CUtile.GetTicks(0, 10, 0);	// then restore
		Fresh.Type("frames 5");
		Assert.True(Engine.Find("m_AutoLoadBtnObj").GetComponent<UIButton>().enabled);
		Assert.Contains("[gpg] loaded game lancer_save", log.ToString());
		Done();
	}

	// With no automatic save yet, a restore fails and leaves the state and the buttons as they were; once a stage's
	// end has written one, the restore brings it back.
	[Fact]
	public void ARestoreWithoutAnAutomaticSaveFails()
	{
		Camp();
		CGameData.Instance.Cash = 900;
		// With no automatic save, the restore fails, and gems and the load button stay as they
		// were.
		Fresh.Type("click homePage OnCloudBtnClick", "frames 5", "click m_AutoLoadBtnObj", "click CNormalPopup OnOkClick", "frames 5");
		Assert.Equal("Failed to Load", Message());
		Assert.Equal(900, CGameData.Instance.Cash);
		Fresh.Type("click CNormalPopup OnOkClick", "click homePage OnCloudBtnClick", "frames 5");
		Assert.True(Engine.Click("m_LoadBntObj"));
		// AutoSave writes the current 900. Setting 700 afterwards shows that the restore brings
		// 900 back.
		CGoogleManager.Instance.AutoSave();
		CGameData.Instance.Cash = 700;
		Fresh.Type("click CNormalPopup OnCancelClick", "click m_AutoLoadBtnObj", "click CNormalPopup OnOkClick", "frames 5");
		Assert.Equal(900, CGameData.Instance.Cash);
		Done();
	}

	// Each option turns its setting over and is remembered in the save; the language switches the open labels.
	[Fact]
	public void EachOptionIsRememberedAndTheLanguageSwitchesTheOpenLabels()
	{
		Camp();
		Fresh.Type("click CUIPageTab0", "click PauseBtn", "frames 5");
		// A selected helmet gives the helmet option something to show. Two clicks turn it off and
		// on again, so slot 1 shows it.
		CHeroInfo.Instance.m_GearsList[(int)CHeroInfo.eGears.HELMET].Add(new CGearsInfo { m_Type = CHeroInfo.eGears.HELMET, m_bIsSelected = true });
		int[] costumes = Engine.Find("CharactorLayer/Hero").GetComponent<CAniClipManager>().m_CostumesIdx;
		// Costume slot 1 is the helmet's.
		Fresh.Type("click m_HelmetBtnObj", "click m_HelmetBtnObj");
		Assert.Equal(1, costumes[1]);
		Fresh.Type("click m_PushBtnObj", "click m_EffSndBtnObj", "click m_BgmBtnObj", "click m_EffectBtnObj",
			"click m_LanguageBtnObj", "click m_HelmetBtnObj", "click m_VibBtnObj", "frames 5");
		Assert.Equal(0, costumes[1]);
		Assert.Contains("UI Root/COptionPopup/m_TitleLabelObj label \"일시 정지\"", Engine.Screen());
		Assert.Contains("UI Root/CUIPage/CSkillPage/skill_ATTACK/m_NameLabelObj label \"공격력\"", Engine.Screen());

		CGameData data = CGameData.Instance;
		data.m_bIsSendPush = data.m_bIsEffSndPlay = data.m_bIsBGMPlay = data.m_bisShowHelmet = data.m_bIsPlayVib = true;
		data.m_bIsLowMode = data.m_bIsKorean = false;
		// Load returns each setting to what was saved. Each option clicked once, so the saved
		// values are the opposites of those set here.
		Assert.True(data.Load());
		Assert.False(data.m_bIsSendPush || data.m_bIsEffSndPlay || data.m_bIsBGMPlay || data.m_bisShowHelmet || data.m_bIsPlayVib);
		Assert.True(data.m_bIsLowMode && data.m_bIsKorean);
		Done();
	}

	// Exit asks first and quits only on OK.
	[Fact]
	public void ExitAsksAndQuitsOnlyOnOk()
	{
		Camp();
		Fresh.Type("click PauseBtn", "frames 5", "click COptionPopup OnExitBtnClick", "frames 5");
		Assert.Equal("Are you sure you want to quit?", Message());
		// Cancel closes the question without quitting.
		Fresh.Type("click CNormalPopup OnCancelClick");
		Assert.False(Engine.QuitRequested);
		Fresh.Type("click COptionPopup OnExitBtnClick", "click CNormalPopup OnOkClick");
		Assert.True(Engine.QuitRequested);
		Done();
	}

	// In a stage, continue closes the pause popup and its title button goes back to the title (the camp has none).
	[Fact]
	public void InAStageContinueClosesThePauseAndTheTitleButtonLeavesIt()
	{
		Camp();
		Fresh.Type("click PauseBtn", "frames 5");
		// The camp's pause popup has no title button.
		Assert.Null(Engine.Find("m_CampBtnObj"));
		Engine.LoadScene("MainGame");
		// Thirty frames let the stage start before the pause is opened.
		Fresh.Type("frames 30", "click PauseBtn", "frames 10", "click COptionPopup OnContinueBtnClick", "frames 10");
		Assert.Equal(-10000, Engine.Find("COptionPopup").transform.localPosition.x);
		Fresh.Type("click PauseBtn", "frames 10", "click m_CampBtnObj", "frames 5");
		Assert.Equal("title_1", Engine.SceneName);
		Done();
	}
}
