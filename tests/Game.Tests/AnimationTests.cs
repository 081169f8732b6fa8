/*
 * Tests CAniClipManager on the game's animation data. Each case resets the engine into a new
 * temporary folder, builds actors with Actor, steps frames, and checks clip end callbacks, a keyed
 * scale, CFontAni hiding its word, and a lance hit reaching the hero's ColliderEnterTrigger once.
 * Every case ends by asserting that no script threw.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The animation player (CAniClipManager) on the game's own animation data.
public class AnimationTests
{
	/// <summary>
	/// Places a new object at pos and loads its clips from data, with images under Images/ plus the
	/// actor's name, on the heros layer.
	/// </summary>
	static CAniClipManager Actor(string name, string data, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = pos;
		CAniClipManager anim = go.AddComponent<CAniClipManager>();
		anim.PreInstallEX(data, "Images/" + name, LayerMask.NameToLayer("heros"), "heros", 0);
		return anim;
	}

	[Fact]
	public void AClipRepeatsOrStopsAndCallsItsEndWithItsName()
	{
		Engine.Reset(Path.Combine(Path.GetTempPath(), "ani-" + Path.GetRandomFileName()));
		CAniClipManager hero = Actor("hero", "Hero/Datas/hero", Vector3.zero);
		List<string> ends = new List<string>();
		hero.Play("move", CAniClipManager.RepeatType.REPEAT_FOREAVER, ends.Add);   // 8 frames at 30 a second
		Engine.Frames(7);
		Assert.Empty(ends);
		// Sixteen frames in all cover two 8-frame loops, so REPEAT_FOREAVER calls the end callback
		// twice, each time with the clip's name.
		Engine.Frames(9);
		Assert.Equal(new[] { "move", "move" }, ends);

		// CFontAni plays its word once and hides it from its end callback.
		CAniClipManager word = Actor("dodge", "Effects/Datas/dodge", Vector3.zero);
		CFontAni font = word.gameObject.AddComponent<CFontAni>();
		Engine.Frame();
		font.Play(new Vector2(100, 50));
		Engine.Frames(4);
		Assert.Equal(1.2f, word.transform.Find("0").localScale.x, 3);   // the clip's key at frame 4
		Engine.Frames(10);
		Assert.Equal(100f, word.transform.localPosition.x);
		Engine.Frame();                                                   // frame 15: the 15-frame clip ends
		Assert.Equal(-10000f, word.transform.localPosition.x);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// A hero that only records what its trigger hands it. Setup lets the test call Init.
	/// </summary>
	sealed class Lancer : CObjBase
	{
		public readonly List<CDamagedObjAndEffType> Hits = new List<CDamagedObjAndEffType>();
		public void Setup() { Init(); }
		public override void ColliderEnterTrigger(CDamagedObjAndEffType arg) { Hits.Add(arg); }
	}

	[Fact]
	public void TheHerosLanceEnteringAMobDeliversThatMobOnce()
	{
		Engine.Reset(Path.Combine(Path.GetTempPath(), "ani-" + Path.GetRandomFileName()));
		Lancer hero = Actor("hero", "Hero/Datas/hero", new Vector3(200, -300)).gameObject.AddComponent<Lancer>();
		hero.Setup();
		hero.Action = CObjBase.eAction.MOVE;   // plays "move" and hands TriggerEnter its ColliderEnterTrigger
		CAniClipManager mob = Actor("mob", "Mobs/Datas/goblin", new Vector3(500, -300));
		CEnemy enemy = mob.gameObject.AddComponent<CEnemy>();
		// A disabled behaviour's own update does not run, so the mob moves only when the test
		// moves it.
		enemy.enabled = false;
		mob.SetDirection(CAniClipManager.Direction.LEFT);
		Engine.Frames(3);
		Assert.Empty(hero.Hits);

		mob.transform.localPosition = new Vector3(300, -300);   // inside the lance's reach, 30-80 px ahead
		Engine.Frames(10);
		// Ten frames with the mob inside the reach give exactly one hit: the same mob is delivered
		// once, not once per frame.
		Assert.Single(hero.Hits);
		Assert.Same(enemy, hero.Hits[0].Data.GetComponent<CEnemy>());
		Assert.Empty(Engine.Exceptions);
	}
}
