using System.IO;
using System.Reflection;
using UnityEngine;

// A new game for a test: an empty data folder, the game's singletons cleared, the start's scenes registered.
static class Fresh
{
	public static string Game()
	{
		// Clearing m_Instance makes the next Instance access build a new singleton. Otherwise one
		// test's state would outlive it.
		foreach (System.Type type in new[] { typeof(CGameData), typeof(CHeroInfo) })
			type.GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		string dir = Path.Combine(Path.GetTempPath(), "lancer-" + Path.GetRandomFileName());
		// A fixed seed makes random drops and hatches repeat from run to run. The folder is
		// returned so a test can put files in it first.
		GameStart.Init(dir, Engine.DefaultSeed);
		return dir;
	}

	// Typed commands, as a player gives them to the start.
	public static void Type(params string[] lines)
	{
		foreach (string line in lines) GameStart.Command(line);
	}
}
