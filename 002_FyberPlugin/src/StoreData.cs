/*
 * StoreData holds the store's pack sizes for bux, coins and space coins, each paired with a sale
 * list of the same length. The lists load from JSON as comma-separated strings and save back the
 * same way. InitDefault supplies the tables when no data is loaded.
 */
using System;
using System.Collections.Generic;

public class StoreData : ManageableData
{
	public List<int> storeBuxValues = new List<int>();
	public List<int> storeCoinsValues = new List<int>();
	public List<int> storeSpaceCoinsValues = new List<int>();
	public List<int> storeBuxSales = new List<int>();
	public List<int> storeCoinsSales = new List<int>();
	public List<int> storeSpaceCoinsSales = new List<int>();
	/// <summary>
	/// The string passed to the base constructor names this data set for ManageableData.
	/// </summary>
	public StoreData() : base("StoreData")
	{
	}
	public void Init()
	{
	}
	/// <summary>
	/// Each sales list has one entry per value, all 0.
	/// </summary>
	public override void InitDefault()
	{
		storeBuxValues = new List<int>() {
			25,
			150,
			750,
			1250
		};

		storeCoinsValues = new List<int>() {
			100000,
			250000,
			500000
		};

		storeSpaceCoinsValues = new List<int>() {
			1000
		};

		storeBuxSales = new List<int>() {
			0,
			0,
			0,
			0
		};

		storeCoinsSales = new List<int>() {
			0,
			0,
			0,
		};

		storeSpaceCoinsSales = new List<int>() {
			0
		};
	}
	/// <summary>
	/// Each key is read as a comma-separated string with an empty default, then split into an int
	/// list.
	/// </summary>
	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		string storeBuxValues = dict.GetString("storeBuxValues", string.Empty);
		string storeCoinsValues = dict.GetString("storeCoinsValues", string.Empty);
		string storeSpaceCoinsValues = dict.GetString("storeSpaceCoinsValues", string.Empty);

		string storeBuxSales = dict.GetString("storeBuxSales", string.Empty);
		string storeCoinsSales = dict.GetString("storeCoinsSales", string.Empty);
		string storeSpaceCoinsSales = dict.GetString("storeSpaceCoinsSales", string.Empty);

		this.storeBuxValues = ConvertStringToIntList(storeBuxValues);
		this.storeCoinsValues = ConvertStringToIntList(storeCoinsValues);
		this.storeSpaceCoinsValues = ConvertStringToIntList(storeSpaceCoinsValues);

		this.storeBuxSales = ConvertStringToIntList(storeBuxSales);
		this.storeCoinsSales = ConvertStringToIntList(storeCoinsSales);
		this.storeSpaceCoinsSales = ConvertStringToIntList(storeSpaceCoinsSales);
	}
	public override Dictionary<string, System.Object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("storeBuxValues", ConvertIntListToString(storeBuxValues));
		dict.Add("storeCoinsValues", ConvertIntListToString(storeCoinsValues));
		dict.Add("storeSpaceCoinsValues", ConvertIntListToString(storeSpaceCoinsValues));
		
		dict.Add("storeBuxSales", ConvertIntListToString(storeBuxSales));
		dict.Add("storeCoinsSales", ConvertIntListToString(storeCoinsSales));
		dict.Add("storeSpaceCoinsSales", ConvertIntListToString(storeSpaceCoinsSales));
		return dict;
	}
	/// <summary>
	/// A field that fails TryParse becomes 0 instead of being dropped, so positions stay aligned
	/// with the paired list. For example, "25,,x" gives [25, 0, 0].
	/// </summary>
	private List<int> ConvertStringToIntList(string listStr)
	{
		List<int> resultList = new List<int>();
		string[] strings = listStr.Split(',');
		for (int i = 0; i < strings.Length; i++) {
			int value = 0;
			bool success = Int32.TryParse(strings[i], out value);
			if (success)
			{
				resultList.Add(value);
			}
			else
			{
				resultList.Add(0);
			}
		}

		return resultList;
	}
	/// <summary>
	/// Writes the format ConvertStringToIntList reads: [25, 150] becomes "25,150".
	/// </summary>
	private string ConvertIntListToString(List<int> list)
	{
		List<string> resultList = new List<string>();
		for (int i = 0; i < list.Count; i++) {
			resultList.Add(list[i].ToString());
		}

		string result = String.Join(",", resultList.ToArray());
		return result;
	}
}
