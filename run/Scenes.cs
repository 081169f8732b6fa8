// The scenes of the game, as the Unity project held them: the objects whose scripts run in each scene, the
// objects the scripts find by name, the arrays they index and the inspector values without which a script can't
// work. Everything else is left to the engine's placeholders.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("loading", Loading);
		Engine.RegisterScene("title_1", Title);
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		return go;
	}

	static T Add<T>(Transform parent = null, string name = null) where T : Component
	{
		return Obj(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	static GameObject[] Row(string name, int count, Transform parent)
	{
		return Enumerable.Range(0, count).Select(i => Obj(name + i, parent)).ToArray();
	}

	// A popup waits off screen; its scale tween shows and hides it and then calls back.
	static TweenScale ScaleTween(GameObject go, EventDelegate.Callback finished)
	{
		TweenScale tween = go.AddComponent<TweenScale>();
		tween.from = new Vector3(0.1f, 0.1f, 1f);
		tween.to = Vector3.one;
		tween.duration = 0.2f;
		tween.enabled = false;
		go.transform.localScale = tween.from;
		tween.onFinished.Add(new EventDelegate(finished));
		return tween;
	}

	static T OffScreen<T>(T popup) where T : Component
	{
		popup.transform.localPosition = new Vector3(-10000, 0);
		return popup;
	}

	static Transform UI()
	{
		return Add<UIRoot>(null, "UI Root").transform;
	}

	static void Loading()
	{
		Add<CTitleLoadingManager>(UI());
	}

	static void Title()
	{
		Transform ui = UI();
		CBackgroundMain main = Add<CBackgroundMain>();
		CTitleMapManager map = Add<CTitleMapManager>(null, "MapManager");
		main.m_MapManager = main.m_MapFactory = map.m_MapFactoryObj = map.gameObject;
		map.gameObject.AddComponent<CMapFactory>();
		main.m_HeroObj = map.m_HeroObj = Hero(Obj("HeroRoot").transform);
		main.m_FadeOutObj = map.m_FadeoutManagerObj = FadeOut();
		main.m_SoundManager = Add<CSoundPlayer>().gameObject;
		main.m_CiImgs = Row("m_CiImgs", 2, main.transform);
		map.m_RadioButtons = Row("m_RadioButtons", 4, ui);
		map.m_ChapterIcons = Row("m_ChapterIcons", 5, ui);
		map.m_SkillRemainTime = Row("m_SkillRemainTime", 5, ui);
		map.m_SkillBtn = Row("m_SkillBtn", 5, ui);
		CTitlePopup popup = OffScreen(Add<CTitlePopup>(ui, "NormalPopup"));
		popup.m_TweenObj = ScaleTween(Obj("m_TweenObj", popup.transform), popup.HideEndCallback).gameObject;
		CQuitPopup quit = OffScreen(Add<CQuitPopup>(ui, "QuitPopup"));
		quit.m_TweenObj = ScaleTween(Obj("m_TweenObj", quit.transform), quit.HideEndCallback).gameObject;
	}

	static GameObject FadeOut()
	{
		GameObject go = Add<CFadeOutManager>().gameObject;
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	// The hero's animated model.
	static GameObject Hero(Transform parent)
	{
		GameObject go = Obj("Hero", parent);
		go.AddComponent<CAniClipManager>();
		return go;
	}
}
