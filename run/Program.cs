// The start: builds the first scene, then reads typed commands, one a line, until input ends or the game quits.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string data = "save";
		int seed = Engine.DefaultSeed;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		GameStart.Init(data, seed);
		Engine.LoadScene("loading");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			GameStart.Command(line);
		return 0;
	}
}
