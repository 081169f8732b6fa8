// Stand-in for Google Play Games (GooglePlayGames): one local player signs in; leaderboard scores and
// achievements are recorded and printed; they and the saved games are files in "gpg" under the data folder,
// read back when the stand-in starts (Reset). Callbacks are called at once. A test (or the start's
// --signed-out) may set SignInSucceeds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
		public static bool SignInSucceeds = true;

		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly HashSet<string> Achievements = new HashSet<string>();

		public bool IsAuthenticated { get; private set; }
		/// <summary>
		/// While signed in, the name and id are fixed strings here; the real plug-in reports the
		/// signed-in player's own account.
		/// </summary>
		public string localUserName { get { return IsAuthenticated ? "Player" : ""; } }
		public string localUserId { get { return IsAuthenticated ? "local-player" : null; } }

		public static void Reset()
		{
			Instance = new PlayGamesPlatform();
			foreach (string line in Read("scores.txt"))
				Instance.Scores[line.Substring(0, line.LastIndexOf(' '))] = long.Parse(line.Substring(line.LastIndexOf(' ') + 1));
			Instance.Achievements.UnionWith(Read("achievements.txt"));
		}

		static string[] Read(string name) { return File.Exists(SavePath(name)) ? File.ReadAllLines(SavePath(name)) : new string[0]; }

		void Keep()
		{
			Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "gpg"));
			File.WriteAllLines(SavePath("scores.txt"), Scores.Select(s => s.Key + " " + s.Value));
			File.WriteAllLines(SavePath("achievements.txt"), Achievements);
		}

		public void Authenticate(Action<bool> callback)
		{
			IsAuthenticated = SignInSucceeds;
			Engine.Print(IsAuthenticated ? "[gpg] signed in as " + localUserName : "[gpg] sign-in failed");
			if (callback != null) callback(IsAuthenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (IsAuthenticated)
			{
				long best;
				if (!Scores.TryGetValue(board, out best) || score > best)
				{
					Scores[board] = score;
					Keep();
				}
				Engine.Print("[gpg] score " + score + " on " + board + " (best " + Scores[board] + ")");
			}
			if (callback != null) callback(IsAuthenticated);
		}

		public void UnlockAchievement(string id, Action<bool> callback)
		{
			if (IsAuthenticated && Achievements.Add(id))
			{
				Keep();
				Engine.Print("[gpg] achievement " + id + " unlocked");
			}
			if (callback != null) callback(IsAuthenticated);
		}

		/// <summary>
		/// Real Google Play Games opens its own leaderboard screen here; this stub only prints the
		/// best scores it holds, one line per board.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Engine.Print("[gpg] leaderboards:" + (Scores.Count == 0 ? " none" : ""));
			foreach (KeyValuePair<string, long> s in Scores)
				Engine.Print("[gpg]   " + s.Key + " " + s.Value);
		}

		public void ShowAchievementsUI()
		{
			Engine.Print("[gpg] achievements: " + (Achievements.Count == 0 ? "none" : string.Join(", ", Achievements)));
		}

		static string SavePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, "gpg", name);
		}

		public void SaveGame(string name, byte[] data, Action<bool> callback)
		{
			if (IsAuthenticated)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(SavePath(name)));
				File.WriteAllBytes(SavePath(name), data ?? new byte[0]);
				Engine.Print("[gpg] saved game " + name + " (" + (data == null ? 0 : data.Length) + " bytes)");
			}
			if (callback != null) callback(IsAuthenticated);
		}

		public void LoadGame(string name, Action<bool, byte[]> callback)
		{
			bool ok = IsAuthenticated && File.Exists(SavePath(name));
			byte[] data = ok ? File.ReadAllBytes(SavePath(name)) : null;
			if (ok) Engine.Print("[gpg] loaded game " + name + " (" + data.Length + " bytes)");
			if (callback != null) callback(ok, data);
		}
	}
}
