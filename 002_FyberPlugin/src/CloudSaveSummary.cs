/*
 * Parses the summary string a device wrote to the cloud into typed fields. Each missing key takes
 * the second argument of its getter as the fallback.
 */
using System;
using System.Collections.Generic;

public class CloudSaveSummary
{
	public int version;
	public long ticks;
	public int coins;
	public int bux;
	public int xp;
	public int animalsInZoo;
	public int animalsFreed;
	public int zoopediaPurchased;

	public CloudSaveSummary (string summaryString)
	{
		Dictionary<string, string> summaryDict = DZUtils.DictifyStringDictString(summaryString);
		
		// A summary without version or ticks reads as the current data version and the present UTC
		// time. The counters fall back to 0.
		version = summaryDict.GetInt("version", Core.dataVersion);
		ticks = summaryDict.GetLong("ticks", DateTime.UtcNow.Ticks);
		coins = summaryDict.GetInt("coins", 0);
		bux = summaryDict.GetInt("bux", 0);
		xp = summaryDict.GetInt("xp", 0);
		animalsInZoo = summaryDict.GetInt("animalsInZoo", 0);
		animalsFreed = summaryDict.GetInt("animalsFreed", 0);
		zoopediaPurchased = summaryDict.GetInt("zoopediaPurchased", 0);
	}
}
