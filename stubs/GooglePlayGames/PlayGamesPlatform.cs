// Stand-in for Google Play Games services (GooglePlayGames.PlayGamesPlatform): sign-in, leaderboards, achievements.
// Signs in a local player at once, keeps reported scores (the best per board) and unlocked achievements in memory,
// and prints what a UI call would show. Tests read the kept state and start afresh with Reset.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance = new PlayGamesPlatform();

		private bool signedIn;
		private Dictionary<string, long> bestScores = new Dictionary<string, long>();
		private List<string> unlockedAchievements = new List<string>();

		public static PlayGamesPlatform Instance { get { return instance; } }

		/// <summary> The best score reported to each board. </summary>
		public IReadOnlyDictionary<string, long> ReportedScores { get { return bestScores; } }
		/// <summary> The ids of the unlocked achievements, in the order they were unlocked. </summary>
		public IReadOnlyList<string> UnlockedAchievements { get { return unlockedAchievements; } }

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		public void Authenticate(Action<bool> callback)
		{
			if (!signedIn) { UnityEngine.Engine.Print("PLAY GAMES: signed in as the local player"); }
			signedIn = true;
			// Here sign-in always succeeds at once and the callback always gets true, unlike the
			// real service, whose sign-in can fail.
			if (callback != null) { callback(true); }
		}

		public void ShowAchievementsUI()
		{
			if (!signedIn) { UnityEngine.Engine.Print("PLAY GAMES: not signed in, no achievements show"); return; }
			if (unlockedAchievements.Count == 0) { UnityEngine.Engine.Print("PLAY GAMES ACHIEVEMENTS: none unlocked"); return; }
			UnityEngine.Engine.Print("PLAY GAMES ACHIEVEMENTS: " + string.Join(", ", unlockedAchievements));
		}

		public void ShowLeaderboardUI()
		{
			if (!signedIn) { UnityEngine.Engine.Print("PLAY GAMES: not signed in, no leaderboard shows"); return; }
			if (bestScores.Count == 0) { UnityEngine.Engine.Print("PLAY GAMES LEADERBOARD: no scores"); return; }
			foreach (KeyValuePair<string, long> board in bestScores)
			{ UnityEngine.Engine.Print("PLAY GAMES LEADERBOARD: " + board.Key + ": " + board.Value); }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
			{
				long best;
				if (!bestScores.TryGetValue(board, out best) || score > best) { bestScores[board] = score; }
			}
			if (callback != null) { callback(signedIn); }
		}

		public void UnlockAchievement(string achievementID, Action<bool> callback)
		{
			if (signedIn && !unlockedAchievements.Contains(achievementID)) { unlockedAchievements.Add(achievementID); }
			if (callback != null) { callback(signedIn); }
		}

		/// <summary> Signs the player out; the kept scores and achievements stay. </summary>
		public void SignOut()
		{
			signedIn = false;
		}

		/// <summary> Signs out and forgets the kept scores and achievements (for tests starting afresh). </summary>
		public void Reset()
		{
			signedIn = false;
			bestScores.Clear();
			unlockedAchievements.Clear();
		}
	}
}
