// The start: builds the first scene, then reads typed commands, one a line, until input ends or the game quits.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string data = "save";
		int seed = Engine.DefaultSeed;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else if (args[i] == "--signed-out") GooglePlayGames.PlayGamesPlatform.SignInSucceeds = false;
		}
		GameStart.Init(data, seed);
		Engine.LoadScene("loading");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			GameStart.Command(line);
		return 0;
	}
}
