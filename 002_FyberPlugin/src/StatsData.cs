/*
 * Running statistics: the net coins, bux and space coins each source has moved (a source is the
 * string the accountant is given, e.g. "penEarn_<pen slug>" or "aircraftCost"), named counters
 * such as "freeAni_<animal slug>" or "exCount_<region slug>", and the total of all coins ever
 * earned. Each table is an AccountData, saved in its string form; the total is saved beside them.
 */
using System.Collections.Generic;

public class StatsData : ManageableData
{
	/// <summary>
	/// The sum of every positive coin change; spending does not lower it.
	/// </summary>
	public int totalCoinsEarned;

	private AccountData _coinAccounts = new AccountData("coinStats");
	private AccountData _buxAccounts = new AccountData("buxStats");
	private AccountData _spaceCoinAccounts = new AccountData("spaceCoinStats");
	private AccountData _statAccounts = new AccountData("stats");

	public StatsData() : base("StatsData")
	{
	}

	public void ModifyCoins(int amount, string source)
	{
		_coinAccounts.Modify(GetKey(source), amount);
		if (amount > 0)
		{
			totalCoinsEarned += amount;
		}
	}

	public void ModifyBux(int amount, string source)
	{
		_buxAccounts.Modify(GetKey(source), amount);
	}

	public void ModifySpaceCoins(int amount, string source)
	{
		_spaceCoinAccounts.Modify(GetKey(source), amount);
	}

	public int GetCoinStat(string source)
	{
		return _coinAccounts.Get(GetKey(source));
	}

	public void ModifyStat(string name, int delta)
	{
		_statAccounts.Modify(GetKey(name), delta);
	}

	public int GetStat(string name)
	{
		return _statAccounts.Get(GetKey(name));
	}

	/// <summary>
	/// Some callers give no source (String.Empty); those amounts are kept under "none", so every
	/// key written to the save is a real name.
	/// </summary>
	private string GetKey(string source)
	{
		if (string.IsNullOrEmpty(source))
		{
			return "none";
		}
		return source;
	}

	public override void InitDefault()
	{
		totalCoinsEarned = 0;
		_coinAccounts.InitDefault();
		_buxAccounts.InitDefault();
		_spaceCoinAccounts.InitDefault();
		_statAccounts.InitDefault();
	}

	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		totalCoinsEarned = dict.GetInt("totalCoinsEarned", 0);
		_coinAccounts.InitWithJSON(dict);
		_buxAccounts.InitWithJSON(dict);
		_spaceCoinAccounts.InitWithJSON(dict);
		_statAccounts.InitWithJSON(dict);
	}

	public override Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["totalCoinsEarned"] = totalCoinsEarned.ToString();
		_coinAccounts.WriteJSON(dict);
		_buxAccounts.WriteJSON(dict);
		_spaceCoinAccounts.WriteJSON(dict);
		_statAccounts.WriteJSON(dict);
		return dict;
	}
}
