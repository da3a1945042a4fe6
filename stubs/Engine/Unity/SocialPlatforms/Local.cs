// Stand-in for UnityEngine.SocialPlatforms.Local (Unity engine): the platform Social uses until a plugin
// activates its own; a local player signed in once asked, scores and progress kept in memory; the
// leaderboard and achievements screens are lines on the host's output.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}

		private readonly LocalUser _localUser = new LocalUser();

		// Best score per board and progress per achievement, as reported
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public virtual ILocalUser localUser { get { return _localUser; } }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok) this.progress[achievementID] = progress;
			if (callback != null) callback(ok);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			}
			if (callback != null) callback(ok);
		}

		public void ShowAchievementsUI()
		{
			PrintScreen("Achievements", progress);
		}

		public void ShowLeaderboardUI()
		{
			PrintScreen("Leaderboards", scores);
		}

		// A screen of the service, as one line on the host's output: its title, then each id=value
		protected static void PrintScreen<T>(string title, IEnumerable<KeyValuePair<string, T>> items)
		{
			Console.Out.WriteLine(title + ":" + string.Concat(System.Linq.Enumerable.Select(items, item => " " + item.Key + "=" + item.Value)));
		}
	}
}
