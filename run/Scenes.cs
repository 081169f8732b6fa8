// The scenes of the game, as the Unity project held them: the objects whose scripts run in each scene, the
// objects the scripts find by name, the arrays they index and the inspector values without which a script can't
// work. Everything else is left to the engine's placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Every builder below sets the scripts' fields directly, so a field a script reads must be
/// assigned here, and objects shared between scripts are assigned to each of them from one
/// instance.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Six game scenes share Game&lt;TMap&gt; and differ only by the map manager type and the ghost
	/// flag. Only GhostMode passes true, which brings in the EX fail and clear popups and the hero
	/// clone.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("loading", Loading);
		Engine.RegisterScene("title_1", Title);
		// MenuMode uses the base CMapManager itself, which the exact type test in Game matches to
		// give it the pages.
		Engine.RegisterScene("MenuMode", () => Game<CMapManager>(false));
		Engine.RegisterScene("MainGame", () => Game<CInGameManager>(false));
		Engine.RegisterScene("GhostMode", () => Game<CGhostModeManager>(true));
		Engine.RegisterScene("RaidMode", () => Game<CRaidModeManager>(false));
		Engine.RegisterScene("RunMode", () => Game<CRunModeManager>(false));
		Engine.RegisterScene("BossMode", () => Game<CBossModeManager>(false));
	}

	// An object of the scene: what the scripts ask it for, it has (Engine.Blank).
	static GameObject Obj(string name, Transform parent = null)
	{
		return Engine.Blank(name, parent);
	}

	/// <summary>
	/// The object's name defaults to the component's type name, so Add&lt;CSpider&gt;(ui) makes an
	/// object named "CSpider" under ui.
	/// </summary>
	static T Add<T>(Transform parent = null, string name = null) where T : Component
	{
		return Obj(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	static GameObject[] Row(string name, int count, Transform parent)
	{
		// Names get the index as a suffix: Row("m_CiImgs", 2, t) gives m_CiImgs0 and m_CiImgs1. A
		// count of 0 gives an empty array.
		return Enumerable.Range(0, count).Select(i => Obj(name + i, parent)).ToArray();
	}

	// A button whose touch runs its handler, as its NGUI onClick list was wired in the scene.
	static GameObject Button(string name, Transform parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
		return go;
	}

	static GameObject At(GameObject go, float x, float y)
	{
		// The two-argument Vector3 leaves z at 0. The object is returned so placement can wrap a
		// call, as in At(Obj(...), x, y).
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	// A popup waits off screen; its scale tween shows and hides it and then calls back.
	static TweenScale ScaleTween(GameObject go, EventDelegate.Callback finished)
	{
		TweenScale tween = go.AddComponent<TweenScale>();
		// The popup grows from a tenth of its size to full size in 0.2 seconds.
		tween.from = new Vector3(0.1f, 0.1f, 1f);
		tween.to = Vector3.one;
		tween.duration = 0.2f;
		// The tween is disabled so it does not play on its own.
		tween.enabled = false;
		// The object starts at the tween's from scale, so it matches the tween's first frame when
		// shown.
		go.transform.localScale = tween.from;
		tween.onFinished.Add(new EventDelegate(finished));
		return tween;
	}

	static T OffScreen<T>(T popup) where T : Component
	{
		// The popup moves to x -10000 with y 0, out of view but still active.
		popup.transform.localPosition = new Vector3(-10000, 0);
		return popup;
	}

	static Transform UI()
	{
		// Each call makes a new UIRoot. Loading calls it twice, which is how the quit popup gets
		// its own root.
		return Add<UIRoot>(null, "UI Root").transform;
	}

	static void Loading()
	{
		CTitleLoadingManager loading = Add<CTitleLoadingManager>(UI());
		// The red dragon plays its model on the UI layer.
		loading.m_RedDragon = Actor("m_RedDragon", loading.transform, "UI/Datas/reddragon", "UI");
		// The popup waits off screen at x -10000, keeping its y of 265.
		loading.m_PopupObj = At(Obj("m_PopupObj", loading.transform), -10000, 265);
		Button("m_OkBtn", loading.m_PopupObj.transform, loading.OnOkClick);
		CQuitPopup quit = OffScreen(Add<CQuitPopup>(UI(), "QuitPopup"));	// kept from here on, on a root of its own
		quit.m_TweenObj = ScaleTween(Obj("m_TweenObj", quit.transform), quit.HideEndCallback).gameObject;
	}

	static void Title()
	{
		Transform ui = UI();
		CBackgroundMain main = Add<CBackgroundMain>();
		CTitleMapManager map = Add<CTitleMapManager>(null, "MapManager");
		main.m_MapManager = main.m_MapFactory = map.m_MapFactoryObj = map.gameObject;
		map.gameObject.AddComponent<CMapFactory>();
		// Main and the map share the one hero model.
		main.m_HeroObj = map.m_HeroObj = Hero(Obj("HeroRoot").transform);
		main.m_FadeOutObj = map.m_FadeoutManagerObj = Add<CFadeOutManager>().gameObject;
		main.m_SoundManager = Add<CSoundPlayer>().gameObject;
		main.m_CiImgs = Row("m_CiImgs", 2, main.transform);
		map.m_RadioButtons = Row("m_RadioButtons", 4, ui);
		map.m_ChapterIcons = Row("m_ChapterIcons", 5, ui);
		map.m_SkillRemainTime = Row("m_SkillRemainTime", 5, ui);
		EventDelegate.Callback[] skills = { map.OnSkill1Click, map.OnSkill2Click, map.OnSkill3Click, map.OnSkill4Click, map.OnSkill5Click };
		// Button i gets skills[i], so m_SkillBtn0 calls OnSkill1Click and m_SkillBtn4 calls
		// OnSkill5Click.
		map.m_SkillBtn = Enumerable.Range(0, 5).Select(i => Button("m_SkillBtn" + i, ui, skills[i])).ToArray();
		map.m_GiftBtn = Button("m_GiftBtn", ui, map.OnGiftBtnClick);
		map.m_RunBtn = Button("m_RunBtn", ui, map.OnRunBtnClick);
		map.m_RaidBtn = Button("m_RaidBtn", ui, map.OnRaidBtnClick);
		map.m_BossBtn = Button("m_BossBtn", ui, map.OnBossBtnClick);
		map.m_GhostBtn = Button("m_GhostBtn", ui, map.OnGoToGhostBtn);
		// Both explain panels start off screen at y 75, with their toggles as children.
		map.m_RunModeExplainObj = At(Obj("m_RunModeExplainObj", ui), -10000, 75);
		map.m_GhostModeExplainObj = At(Obj("m_GhostModeExplainObj", ui), -10000, 75);
		map.m_RunModeToggleObj = Add<UIToggle>(map.m_RunModeExplainObj.transform, "m_RunModeToggleObj").gameObject;
		map.m_GhostModeToggleObj = Add<UIToggle>(map.m_GhostModeExplainObj.transform, "m_GhostModeToggleObj").gameObject;
		CTitlePopup popup = OffScreen(Add<CTitlePopup>(ui, "NormalPopup"));
		popup.m_TweenObj = ScaleTween(Obj("m_TweenObj", popup.transform), popup.HideEndCallback).gameObject;
	}

	// The camp and the stages: CGameMain with what it registers, the scene's map manager, the hero, the popups
	// and, in the camp and the main game (whose gains check what the pages can buy), the pages.
	static void Game<TMap>(bool ghost) where TMap : CMapManager
	{
		Transform ui = UI();
		// The spider and the popups hang on the UI root made just above.
		CSpider spider = Spider(ui);
		CPopupManager popups = Popups(ui, ghost);
		CGameMain main = Add<CGameMain>();
		TMap map = Add<TMap>();
		// The map object holds both the map manager and its CMapFactory. It stands as main's map
		// manager and as its own factory object.
		map.gameObject.AddComponent<CMapFactory>();
		main.m_MapManager = map.m_MapFactoryObj = map.gameObject;
		map.m_Spider = spider.gameObject;
		Transform layer = Obj("CharactorLayer").transform;
		// The ground line at (0, -200) serves as the hero's m_ObjectPos and as the mob generator's
		// m_AnchorTileAndBack.
		GameObject ground = map.m_TileStartPos = At(Obj("TileStartPos", layer), 0, -200);
		CHero hero = Fighter<CHero>(layer, map, ground, ui);
		main.m_HeroObj = map.m_HeroObj = hero.gameObject;
		if (ghost)
		{
			// ghost is true only for GhostMode, where TMap is CGhostModeManager, so this as-cast
			// gets the map.
			CGhostModeManager race = map as CGhostModeManager;
			// The clone runs on its own ground line at y -500, below the hero's.
			race.m_AnchorTileAndBackBot = At(Obj("AnchorTileAndBackBot", layer), 0, -500);
			race.m_HeroCloneObj = Fighter<CHeroClone>(layer, map, race.m_AnchorTileAndBackBot, ui).gameObject;
			// The enemy icon is turned into a prefab first; its CBossIcon is added to the object
			// Engine.Prefab returns.
			race.m_EnemyIconObj = Engine.Prefab(Actor("m_EnemyIconObj", null, "UI/Datas/bossicon", "UI"));
			race.m_EnemyIconObj.AddComponent<CBossIcon>();
		}
		if (map is CRunModeManager run)
			run.m_TopObjStartPos = At(Obj("TopObjStartPos", layer), 0, 0);
		map.m_CursorObj = Actor("m_CursorObj", ui, "UI/Datas/cursor", "UI");
		map.m_CursorObj.AddComponent<CCursor>();
		// Main and the hero share one sound player.
		main.m_SoundManager = hero.m_SoundObj = Add<CSoundPlayer>().gameObject;
		CCamManager cam = Add<CCamManager>();
		main.m_CamManager = cam.gameObject;
		// The camera object is a child of the camera manager, so it moves with it.
		main.m_Camera = Obj("Camera", cam.transform);
		main.m_Camera.AddComponent<Camera>();
		main.m_CoinManager = Coins().gameObject;
		CEffectManager effects = Effects();
		effects.m_MainCamManager = cam.gameObject;
		main.m_EffectManager = effects.gameObject;
		main.m_PopupManager = popups.gameObject;
		CGetItemPopup got = Add<CGetItemPopup>(main.transform, "m_GetItemPopup");
		// The got-item popup lives under main and has four icon slots.
		got.m_IconObj = Row("m_IconObj", 4, got.transform);
		main.m_GetItemPopup = got.gameObject;
		CJoysitckSetting joystick = Obj("Joystick", ui).AddComponent<CJoysitckSetting>();
		joystick.m_JoyStick = Obj("m_JoyStick", joystick.transform);
		joystick.m_JoyStick.AddComponent<CnControls.SimpleJoystick>();
		// The joystick's event script is given the hero it drives.
		joystick.m_JoyStick.AddComponent<CJoystickEvent>().m_HeroObj = hero.gameObject;
		main.m_JoyStick = joystick.gameObject;
		CMenuMobGenManager mobs = Add<CMenuMobGenManager>(null, "MenuMobGenManager");
		main.m_MenuMobGenManager = map.m_MenuMobGenManager = mobs.gameObject;
		mobs.m_CharactorLayer = layer.gameObject;
		mobs.m_HpBarLayer = hero.m_HpBarLayer;
		mobs.m_AnchorTileAndBack = ground;
		mobs.m_MapManager = map.gameObject;
		mobs.m_CoinManager = main.m_CoinManager;
		// These managers get only an object and a name; no fields are set on them.
		Add<CAutoSpiderManager>(ui);
		Add<CStartAndEndManager>(ui, "StartAndEndManager");
		Add<CExplainManager>(ui, "explainManager");
		Add<CGameInfoPanel>(ui, "GameInfoManager");
		Add<CMiniMapManager>(ui, "MiniMapManager");
		// The test is on TMap exactly, not on the map's runtime class, so only MenuMode and
		// MainGame get the pages.
		if (typeof(TMap) == typeof(CMapManager) || typeof(TMap) == typeof(CInGameManager))
			Pages(main, map, ui);
		// The is-pattern binds stage, and the typeof test keeps the toggles to MainGame even if
		// some other TMap derives from CInGameManager.
		if (map is CInGameManager stage && typeof(TMap) == typeof(CInGameManager))
		{
			stage.m_AutoRunToggleObj = Toggle("m_AutoRunToggleObj", ui, stage.OnAutoRunToggleChangeCallback);
			stage.m_AutoNextToggleObj = Toggle("m_AutoNextToggleObj", ui, stage.OnAutoNextToggleChangeCallback);
		}
	}

	// A check box whose touch turns it and tells its handler.
	static GameObject Toggle(string name, Transform parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		// NGUI's onChange fires on both turning on and turning off, so the handler sees every
		// change.
		go.AddComponent<UIToggle>().onChange.Add(new EventDelegate(handler));
		return go;
	}

	// The hero (or its ghost-mode clone) on its ground line, on the scene's map.
	static T Fighter<T>(Transform layer, CMapManager map, GameObject ground, Transform ui) where T : CHero
	{
		// Hero builds the animated model, and T (CHero or CHeroClone) is added to it.
		T hero = Hero(layer).AddComponent<T>();
		hero.m_MapObject = map.gameObject;
		hero.m_ObjectPos = ground;
		hero.m_HpBarLayer = Obj("HpBarLayer", layer);
		// One icon is made for each entry of the new hero's own m_GhostModeSkill array.
		hero.m_GhostModeSkillIconObj = Row("m_GhostModeSkillIconObj", hero.m_GhostModeSkill.Length, ui);
		hero.m_BossHpBar = Add<CBossHpBar>(ui);
		hero.m_BossHpBarObj = hero.m_BossHpBar.gameObject;
		// The boss HP bar has two bar objects.
		hero.m_BossHpBar.m_BarObject = Row("m_BarObject", 2, hero.m_BossHpBarObj.transform);
		TweenPosition slide = hero.m_BossHpBarObj.AddComponent<TweenPosition>();	// the boss's HP bar slides in from off screen
		// The chained assignment puts both the bar and the tween's from at (-10000, 0). Its to is
		// left unset.
		slide.from = hero.m_BossHpBarObj.transform.localPosition = new Vector3(-10000, 0);
		slide.duration = 0.2f;
		slide.enabled = false;
		return hero;
	}

	static CCoinManager Coins()
	{
		CCoinManager coins = Add<CCoinManager>();
		// All three drops are prefabs the coin manager copies.
		coins.m_GemsObj = Prefab<CGemS>("m_GemsObj", "Mobs/Datas/gem");
		coins.m_CoinObj = Prefab<CCoinAndPositions>("m_CoinObj", "Mobs/Datas/coin");
		coins.m_PotionObj = Prefab<CPotions>("m_PotionObj", "Mobs/Datas/potion");
		return coins;
	}

	static CEffectManager Effects()
	{
		CEffectManager effects = Add<CEffectManager>();
		// The dodge and block texts are prefabs with a font animation.
		effects.m_DodgeFontObj = Prefab<CFontAni>("m_DodgeFontObj", "Effects/Datas/dodge");
		effects.m_BlockFontObj = Prefab<CFontAni>("m_BlockFontObj", "Effects/Datas/block");
		return effects;
	}

	// A prefab the scripts copy: an animated model with its script, out of the scene.
	static GameObject Prefab<T>(string name, string data) where T : Component
	{
		// Every prefab built here plays its model on the "coins" layer, effects included.
		GameObject go = Actor(name, null, data, "coins");
		go.AddComponent<T>();
		return Engine.Prefab(go);
	}

	// The spider comes down on its tween between From and To.
	static CSpider Spider(Transform ui)
	{
		CSpider spider = Add<CSpider>(ui);
		// The spider model hangs under the spider script. From and To are its sibling markers.
		spider.m_SpiderObj = Actor("m_SpiderObj", spider.transform, "Mobs/Datas/spider", "UI");
		spider.From = Obj("From", spider.transform);
		spider.To = Obj("To", spider.transform);
		TweenTransform tween = spider.m_SpiderObj.AddComponent<TweenTransform>();
		// The tween runs between the From and To transforms, so moving those markers moves the
		// spider's path.
		tween.from = spider.From.transform;
		tween.to = spider.To.transform;
		tween.enabled = false;
		tween.onFinished.Add(new EventDelegate(spider.TweenEndCallback));
		spider.m_SpiderObj.AddComponent<UIButton>().onClick.Add(new EventDelegate(spider.OnClicked));
		return spider;
	}

	// One popup a slot of CPopupManager.ePopup.
	static CPopupManager Popups(Transform ui, bool ghost)
	{
		CPopupManager manager = Add<CPopupManager>(ui);
		// The array is indexed by (int)CPopupManager.ePopup, as in the lookups below, so its order
		// must follow the enum's values. Entry 3 or 4 pointing at a different type would make
		// GetComponent return null there.
		manager.m_PopupObjs = new[]
		{
			Popup<CBuyGemPopup>(ui), Popup<CMadangPopup>(ui),
			Popup<CkingsTreasurePopup>(ui, null, p => p.m_Images = Row("m_Images", 4, p.transform)),
			ghost ? Popup<CFailPopupEX>(ui) : Popup<CFailPopup>(ui), ghost ? Popup<CClearPopupEX>(ui) : Popup<CClearPopup>(ui),
			Popup<COptionPopup>(ui), Popup<CResurrectionPopup>(ui), Popup<CClearManager>(ui), Popup<CNormalPopup>(ui),
			Popup<CCloudPopup>(ui), Popup<CCreditPopup>(ui), Popup<CBuyEnergyPopup>(ui, null, p => p.m_BntObj = Button("m_BntObj", p.transform, p.OnFirstBtnClick)),
			Popup<CBoxOpenPopup>(ui, null, p => { p.m_IconObj = Row("m_IconObj", 4, p.transform); p.m_LeftLabelObj = Row("m_LeftLabelObj", 3, p.transform); p.m_TopIcon = Row("m_TopIcon", 2, p.transform); }),
			Popup<CCouponPopup>(ui, "couponPopup"), Popup<CAchievementPopup>(ui)
		};
		CAchievementPopup achieve = manager.m_PopupObjs[(int)CPopupManager.ePopup.ACHIEVEMENT].GetComponent<CAchievementPopup>();
		// The achievement popup gets 35 items, Items0 to Items34, each with an OK button calling
		// its own OnOkClicked.
		achieve.Items = Enumerable.Range(0, 35).Select(i => Item<CAchievementItem>(achieve.transform, "Items" + i, r => r.m_BtnObj = Button("m_BtnObj", r.transform, r.OnOkClicked))).ToArray();
		// The loop makes 36 keys, one for each letter and digit of the string, each named by its
		// character.
		foreach (char key in "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789")
			Add<CCouponKey>(manager.m_PopupObjs[(int)CPopupManager.ePopup.COUPON].transform, key.ToString());
		CCloudPopup cloud = manager.m_PopupObjs[(int)CPopupManager.ePopup.CLOUD].GetComponent<CCloudPopup>();
		cloud.m_LoadBntObj = Button("m_LoadBntObj", cloud.transform, cloud.OnLoadClick);
		cloud.m_AutoLoadBtnObj = Button("m_AutoLoadBtnObj", cloud.transform, cloud.OnRepairClick);
		COptionPopup option = manager.m_PopupObjs[(int)CPopupManager.ePopup.OPTION].GetComponent<COptionPopup>();
		option.m_PushBtnObj = Toggle("m_PushBtnObj", option.transform, option.OnPushBtnClick);
		option.m_EffSndBtnObj = Toggle("m_EffSndBtnObj", option.transform, option.OnEffeSndRBtnClick);
		option.m_BgmBtnObj = Toggle("m_BgmBtnObj", option.transform, option.OnBgmRBtnClick);
		option.m_EffectBtnObj = Toggle("m_EffectBtnObj", option.transform, option.OnEffectBtnClick);
		option.m_LanguageBtnObj = Toggle("m_LanguageBtnObj", option.transform, option.OnLanguageBtnClick);
		option.m_HelmetBtnObj = Toggle("m_HelmetBtnObj", option.transform, option.OnHelmetBtnClick);
		option.m_VibBtnObj = Toggle("m_VibBtnObj", option.transform, option.OnVibBtnClick);
		option.m_CampBtnObj = Button("m_CampBtnObj", option.transform, option.OnCampBtnClick);
		Button("PauseBtn", ui, option.OnPauseBtnClick);	// the scene's pause button, outside the popup it opens
		// The clear/fail banner's title scales in, then the banner hands on to the clear, resurrection or fail popup.
		CClearManager banner = manager.m_PopupObjs[(int)CPopupManager.ePopup.CLEAR_FIRST].GetComponent<CClearManager>();
		// The banner's title scales in, and on finishing calls OnEndCallback.
		banner.m_TitleBackBackObj = ScaleTween(Obj("m_TitleBackBackObj", banner.transform), banner.OnEndCallback).gameObject;
		return manager;
	}

	static GameObject Popup<T>(Transform ui, string name = null, System.Action<T> set = null) where T : CPopupBase
	{
		// With name null, the popup object takes its type's name, as Add does.
		T popup = OffScreen(Add<T>(ui, name));
		// The scale tween sits on the popup object itself and calls back its HideEndCallback.
		ScaleTween(popup.gameObject, popup.HideEndCallback);
		// set runs after the tween exists, adding the popup's own children last. It may be null.
		set?.Invoke(popup);
		return popup.gameObject;
	}

	// The camp's pages: skills, equipment, artifacts, shop, home and the special page, with their tabs.
	static void Pages(CGameMain main, CMapManager map, Transform ui)
	{
		CUIPage pages = Add<CUIPage>(ui);
		main.m_UiPage = map.m_PageManager = pages.gameObject;
		CSkillPage skills = Add<CSkillPage>(pages.transform);
		// One skill row is made for each eSkill value below MAX, named like "skill_" plus the enum
		// name.
		skills.m_Items = Enumerable.Range(0, (int)CHeroInfo.eSkill.MAX).Select(i => SkillItem(skills.transform, (CHeroInfo.eSkill)i)).ToArray();
		CEquipPage equip = Add<CEquipPage>(pages.transform);
		equip.m_Pages = new[] { Equip<CWeaponPage>(equip, CHeroInfo.eGears.WEAPON), Equip<CHelmetPage>(equip, CHeroInfo.eGears.HELMET),
			Equip<CArmorPage>(equip, CHeroInfo.eGears.AROMR), Equip<CShieldPage>(equip, CHeroInfo.eGears.SHIELD), Equip<CPetPage>(equip, CHeroInfo.eGears.PET) };
		main.m_EquipPage = equip.m_Pages;
		equip.m_RadioButtons = Tabs(equip.transform, equip.OnWeaponChecked, equip.OnHelmetChecked, equip.OnArmorChecked, equip.OnShieldChecked, equip.OnPetCkecked);
		CArtiPage arti = Add<CArtiPage>(pages.transform);
		arti.m_CraftBtn = Button("m_CraftBtn", arti.transform, arti.OnAritfactCraftBtnClick);
		CArtiFactItemManager artifact = Obj("artifact").AddComponent<CArtiFactItemManager>();
		artifact.m_ButtonObj = Trigger("m_ButtonObj", artifact, "OnUpgradeBtnClick");
		Trigger("m_SellBtn", artifact, "OnSellClick");
		arti.m_PrefabObj = Engine.Prefab(artifact.gameObject);
		CArtiExtendItem extend = Obj("extend").AddComponent<CArtiExtendItem>();
		extend.m_BuyBtn = Trigger("m_BuyBtn", extend, "OnExtendBtnClick");
		arti.m_ExtendItemObj = Engine.Prefab(extend.gameObject);
		CShopPage shop = Add<CShopPage>(pages.transform);
		shop.m_PlusObj = Row("m_PlusObj", 7, shop.transform);
		// The five shop items take eType values 0 to 4.
		shop.m_Item = Enumerable.Range(0, 5).Select(i => ShopSkill(shop.transform, (CActiveSkillManager.eType)i)).ToArray();
		shop.m_Auto100Btn = Button("m_Auto100Btn", shop.transform, shop.OnAuto100);
		shop.m_AutoForeverBtn = Button("m_AutoForeverBtn", shop.transform, shop.OnAutoForever);
		CHomePage home = Add<CHomePage>(pages.transform, "homePage");
		Button("m_GoogleBtn", home.transform, () => home.GoogleCallback(true));
		CSpecialPage special = Add<CSpecialPage>(pages.transform);
		CResurrectionPage rebirth = Add<CResurrectionPage>(special.transform, "2page");
		// The eight rows take their eType from their index, 0 to 7.
		rebirth.m_Items = Enumerable.Range(0, 8).Select(i => Item<CResurrectionItem>(rebirth.transform, "m_Items" + i, r => { r.m_Type = (CResurrectionItem.eType)i;
			r.m_UpgradeBtnObj = Button("m_UpgradeBtnObj", r.transform, r.OnUpgradeBtnClick); })).ToArray();
		rebirth.m_ResurrectionBtn = Button("m_ResurrectionBtn", rebirth.transform, rebirth.OnResurrectionBtnClick);
		CSShopPage gemShop = Add<CSShopPage>(special.transform);
		// Five boxes come first, and only box0 is the normal one. CShopItem1_1 is appended as the
		// sixth button, index 5.
		gemShop.m_Buttons = Enumerable.Range(0, 5).Select(i => Item<CShopItem3>(gemShop.transform, "box" + i, b => { b.m_Type = (CShopItem3.eboxType)i;
			b.m_bIsNormal = i == 0; b.m_BntObj = Button("m_BntObj", b.transform, b.OnClicked); }))
			.Concat(new[] { Item<CShopItem1_1>(gemShop.transform, "CShopItem1_1", a => a.m_BntObj = Button("m_BntObj", a.transform, a.OnFirstBtnClick)) }).ToArray();
		gemShop.m_GoldItem = Item<CShopItem2>(gemShop.transform, "CShopItem2", g => g.m_BntObj = Button("m_BntObj", g.transform, g.OnClicked));
		// Slot 0 is the gem shop and slot 2 the rebirth page. Slots 1, 3 and 4 are plain objects.
		// BntClick1 to BntClick5 follow that order.
		special.m_Pages = new[] { gemShop.gameObject, Obj("page1", special.transform), rebirth.gameObject,
			Obj("page3", special.transform), Obj("page4", special.transform) };
		special.m_RadioButtons = Tabs(special.transform, special.BntClick1, special.BntClick2, special.BntClick3, special.BntClick4, special.BntClick5);
		main.m_SkillPage = skills.gameObject;
		main.m_ArtiPage = arti.gameObject;
		main.m_ShopPage = shop.gameObject;
		main.m_ResurrectionPage = rebirth.gameObject;
		// The energy button sits on the UI root, outside the pages, and calls the map with true.
		Button("EnergyBtn", ui, () => map.OnBuyEnergyCallback(true));
		pages.m_Pages = new[] { skills.gameObject, equip.gameObject, arti.gameObject, shop.gameObject, home.gameObject, special.gameObject };
		// Six top tabs match the six pages above, index for index.
		pages.m_TopBnts = Tabs(pages.transform, pages.OnSkillChecked, pages.OnEquipChecked, pages.OnArtifactChecked, pages.OnShopChecked, pages.OnHomeChecked, pages.OnSpecialChecked);
	}

	static GameObject Item<T>(Transform parent, string name, System.Action<T> set) where T : Component
	{
		// Unlike Popup, set is called without a null check, so every caller must pass one.
		T item = Add<T>(parent, name);
		set(item);
		return item.gameObject;
	}

	// A skill row: its upgrade button upgrades on press and release, and again and again while it is held.
	static GameObject SkillItem(Transform parent, CHeroInfo.eSkill type)
	{
		// The click name is null, so only press and release call the row.
		return Item<CSkillItem>(parent, "skill_" + type, s => { s.m_Type = type; s.m_UpgradeBtnObj = Trigger("m_UpgradeBtnObj", s, null, "OnPressBtn", "OnReleaseBtn"); });
	}

	static GameObject ShopSkill(Transform parent, CActiveSkillManager.eType type)
	{
		return Item<CShopItem1>(parent, "shop_" + type, s => { s.m_Type = type; s.m_BntObj = Button("m_BntObj", s.transform, s.OnFirstBtnClick); });
	}

	static GameObject Equip<T>(CEquipPage equip, CHeroInfo.eGears type) where T : CEquipPageBase
	{
		return Item<T>(equip.transform, typeof(T).Name, p =>
		{
			p.m_Type = type;
			// Pet pages copy CPetItem rows. All other gears copy CEquipItemManager rows.
			p.m_Prefab = type == CHeroInfo.eGears.PET ? GearRow<CPetItem>(type) : GearRow<CEquipItemManager>(type);
			if (p is CPetPage pets) pets.m_HatchBtnObj = Button("m_HatchBtnObj", pets.transform, pets.OnHatchBtnClick);
		});
	}

	// A row of an equipment page, copied for each item: the equipped one shows its upgrade button, the others
	// their sell and equip buttons.
	static GameObject GearRow<T>(CHeroInfo.eGears type) where T : CEquipItemManager
	{
		// The row is named by the lowercased gear name, so WEAPON gives "weapon".
		T row = Obj(type.ToString().ToLower()).AddComponent<T>();
		row.m_Type = type;
		row.m_UpgradeRootObj = Obj("m_UpgradeRootObj", row.transform);
		row.m_UpgradeBtnObj = Trigger("m_UpgradeBtnObj", row, "OnUpgradeButtonClick", parent: row.m_UpgradeRootObj.transform);
		row.m_EtcBtnsObj = Obj("m_EtcBtnsObj", row.transform);
		Trigger("m_SellBtn", row, "OnSellButtonClick", parent: row.m_EtcBtnsObj.transform);
		Trigger("m_EquipBtn", row, "OnEquipButtonClick", parent: row.m_EtcBtnsObj.transform);
		// The sell and equip buttons start inactive, so a fresh copy shows only the upgrade root.
		row.m_EtcBtnsObj.SetActive(false);
		// Pet rows also get three option labels.
		if (row is CPetItem pet) pet.m_OptionLabelObj = Row("m_OptionLabelObj", 3, row.transform);
		return Engine.Prefab(row.gameObject);
	}

	// A button of a row as the scene wired it (NGUI's event trigger): a touch, a press, a release call the
	// row's handlers, on the row itself in each copy.
	static GameObject Trigger(string name, MonoBehaviour target, string click, string press = null, string release = null, Transform parent = null)
	{
		// Without a parent, the button hangs under the row it calls.
		GameObject go = Obj(name, parent ?? target.transform);
		// UIButton gives the object NGUI's button behaviour. The calls come from the SceneTrigger
		// beside it.
		go.AddComponent<UIButton>();
		SceneTrigger trigger = go.AddComponent<SceneTrigger>();
		trigger.m_Target = target;
		trigger.m_Click = click;
		trigger.m_Press = press;
		trigger.m_Release = release;
		return go;
	}

	/// <summary>
	/// This counter is static and never reset, so every Tabs call in any scene gets a fresh group
	/// number.
	/// </summary>
	static int s_TabGroup;

	// Radio tabs: the one turned on calls its page's handler.
	static GameObject[] Tabs(Transform parent, params EventDelegate.Callback[] handlers)
	{
		// The pre-increment makes the first group 1. NGUI treats group 0 as no group.
		int group = ++s_TabGroup;
		return handlers.Select((h, i) =>
		{
			// Tabs are named by their parent and index, such as "CUIPageTab0".
			GameObject go = Obj(parent.name + "Tab" + i, parent);
			UIToggle toggle = go.AddComponent<UIToggle>();
			toggle.group = group;
			// UIToggle.current is the toggle that changed. Only the one turning on calls its
			// handler, so switching tabs runs just the new page's handler.
			toggle.onChange.Add(new EventDelegate(() => { if (UIToggle.current.value) h(); }));
			return go;
		}).ToArray();
	}

	// An animated model, its data installed as the scene held it.
	static GameObject Actor(string name, Transform parent, string data, string layer)
	{
		GameObject go = Obj(name, parent);
		// The image path replaces "Datas" with "Images", so "Hero/Datas/hero" reads images from
		// "Hero/Images/hero". The layer number comes from its name.
		go.AddComponent<CAniClipManager>().PreInstallEX(data, data.Replace("Datas", "Images"), LayerMask.NameToLayer(layer), layer, 0);
		return go;
	}

	static GameObject Hero(Transform parent)
	{
		// The hero model plays on the "heros" layer.
		return Actor("Hero", parent, "Hero/Datas/hero", "heros");
	}
}

// NGUI's event trigger as the scene wired it: a touch, a press and a release on its object call the named handlers
// of its target (in a copied row, the copy's own).
public class SceneTrigger : MonoBehaviour
{
	/// <summary>
	/// The target is the row whose handlers are called by name.
	/// </summary>
	public MonoBehaviour m_Target;
	public string m_Click, m_Press, m_Release;

	void OnClick() { Call(m_Click); }
	/// <summary>
	/// A press with true calls m_Press and a release with false calls m_Release.
	/// </summary>
	void OnPress(bool pressed) { Call(pressed ? m_Press : m_Release); }
	/// <summary>
	/// Null or empty names are skipped, so a click on a skill row does nothing. Handlers are called
	/// with no arguments.
	/// </summary>
	void Call(string handler) { if (!string.IsNullOrEmpty(handler)) Engine.Call(m_Target, handler, new object[0]); }
}
