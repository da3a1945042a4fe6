// Stand-in for ChartboostSDK.Chartboost (Chartboost ads plugin): an ad shown is a line on the host's
// output; interstitials are counted; a rewarded video the code has cached is available, and showing
// it raises the display, complete and dismiss events in that order at once and uses the cache up.
// Cleared on engine reset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> willDisplayVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		// What was asked for, for tests and the host
		public static readonly List<CBLocation> interstitialsShown = new List<CBLocation>();
		public static readonly List<CBLocation> rewardedVideosShown = new List<CBLocation>();

		private static readonly HashSet<CBLocation> _cachedRewardedVideos = new HashSet<CBLocation>();

		// The reward a completed video reports
		private const int REWARD = 1;

		static Chartboost()
		{
			EngineLoop.OnReset += Forget;
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			_cachedRewardedVideos.Add(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return _cachedRewardedVideos.Contains(location);
		}

		// Nothing happens when no video is cached there
		public static void showRewardedVideo(CBLocation location)
		{
			if (!_cachedRewardedVideos.Remove(location)) return;
			rewardedVideosShown.Add(location);
			Console.Out.WriteLine("Rewarded video: " + location);
			if (willDisplayVideo != null) willDisplayVideo(location);
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, REWARD);
			if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			interstitialsShown.Add(location);
			Console.Out.WriteLine("Interstitial: " + location);
		}

		private static void Forget()
		{
			willDisplayVideo = null;
			didCompleteRewardedVideo = null;
			didDismissRewardedVideo = null;
			interstitialsShown.Clear();
			rewardedVideosShown.Clear();
			_cachedRewardedVideos.Clear();
		}
	}
}
