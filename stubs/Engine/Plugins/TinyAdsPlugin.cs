// Stand-in for TinyAdsPlugin (TinyAds cross-promotion plugin): no ad is ever served, so a request
// never calls back and a clickthrough does nothing.
using System;

public static class TinyAdsPlugin
{
	public static void Init(string appId, string secret)
	{
	}

	public static void RequestAndDisplayCustomAd(Action<string, string, string, string> onAdReady)
	{
	}

	public static void CustomAdClickthrough()
	{
	}
}
