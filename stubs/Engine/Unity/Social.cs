// Stand-in for UnityEngine.Social (Unity engine): hands each call on to the active social platform
// (a local one until a plugin sets Active).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform _active;

		public static ISocialPlatform Active
		{
			get
			{
				if (_active == null) _active = new Local();
				return _active;
			}
			set { _active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		internal static void Forget()
		{
			_active = null;
		}
	}
}
