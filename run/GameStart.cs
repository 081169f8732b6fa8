// The start's frame loop and typed commands, shared by the console program and the tests.
using System;
using System.Globalization;
using System.IO;
using UnityEngine.Servers;
using UnityEngine;

public static class GameStart
{
	static CouponServer s_Coupons;

	// A fresh player on the data folder, Google Play's records read back from it; the coupon server's host points
	// at its stand-in on this machine, whose certificate is trusted.
	public static void Init(string dataPath, int seed)
	{
		Engine.Reset(dataPath, seed);
		GooglePlayGames.PlayGamesPlatform.Reset();
		Scenes.Register();
		if (s_Coupons != null) s_Coupons.Stop();
		s_Coupons = new CouponServer(Path.Combine(Path.GetFullPath(dataPath), "coupons.txt"));
		WWW.HostMap[CouponServer.Host] = "127.0.0.1:" + s_Coupons.Port;
		WWW.Trusted[CouponServer.Host] = s_Coupons.Certificate;
	}

	// One typed command: frames N, click NAME [METHOD], press NAME, release NAME, key escape, axis X, screen,
	// scene, quit.
	public static void Command(string line)
	{
		// Runs of spaces count as one separator, and a blank line does nothing.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "frames":
				int frames = 1;
				// With no argument one frame runs. A non-number prints a message and runs no
				// frames.
				if (w.Length > 1 && !int.TryParse(w[1], out frames)) Engine.Print("[start] unknown argument " + w[1]);
				else Engine.Frames(frames);
				break;
			case "click": Touch(w, Engine.Click(Arg(w, 1), w.Length > 2 ? w[2] : null)); break;
			case "press": Touch(w, Engine.Press(Arg(w, 1), true)); break;
			case "release": Touch(w, Engine.Press(Arg(w, 1), false)); break;
			case "key":
				// Escape is the only key this command knows.
				if (Arg(w, 1) == "escape") Engine.Key(KeyCode.Escape);
				else Engine.Print("[start] unknown key " + Arg(w, 1));
				break;
			case "axis":
				float axis;
				// The invariant culture makes "0.5" parse the same under any locale.
				if (float.TryParse(Arg(w, 1), NumberStyles.Float, CultureInfo.InvariantCulture, out axis)) Engine.Axis = axis;
				else Engine.Print("[start] unknown argument " + Arg(w, 1));
				break;
			case "screen": foreach (string s in Engine.Screen()) Engine.Print(s); break;
			case "scene": Engine.Print(Engine.SceneName); break;
			case "quit": Engine.QuitRequested = true; break;
			default: Engine.Print("[start] unknown command " + w[0]); break;
		}
	}

	/// <summary>
	/// A missing argument reads as an empty string instead of throwing.
	/// </summary>
	static string Arg(string[] w, int i) { return i < w.Length ? w[i] : ""; }

	static void Touch(string[] w, bool taken)
	{
		// Engine.Click and Engine.Press return false when nothing took the touch. Only a refusal
		// prints.
		if (!taken) Engine.Print("[start] " + w[0] + " " + Arg(w, 1) + ": refused (no active object of that name takes it, or it is under a hidden popup, or its button is off)");
	}
}
