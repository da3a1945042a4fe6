/*
 * DecorSet keeps how many of each decor item is owned, plus a cached total. It saves and loads as
 * ';'-separated fields, each a save character followed by a decimal count. Characters resolve
 * through Core.decorator.allDecorDatasByChar. Every change made through ModifyDecorCount
 * recomputes the total from the dictionary.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class DecorSet
{
	private Dictionary<DecorData, int> _dict;
	/// <summary>
	/// This is the sum of all counts in _dict. It is kept for GetTotalCount.
	/// </summary>
	private int _totalCount;

	public DecorSet()
	{
		_dict = new Dictionary<DecorData, int>();
		_totalCount = 0;
	}
	/// <summary>
	/// For example, "a3;k1" yields Beach Umbrella 3 and Swimming Pool 1, with a total of 4. Only
	/// the total is reset here, and Dictionary.Add throws on a decor already present, so parse into
	/// a new or reset set.
	/// </summary>
	public void ParseString(string hatString)
	{
		_totalCount = 0;

		if (hatString == string.Empty)
		{
			return;
		}

		string[] hatArray = hatString.Split(';');
		int len = hatArray.Length;
		
		for (int i = 0; i < len; ++i)
		{
			string str = hatArray[i];
			if (str == string.Empty)
			{
				continue;
			}

			char decorChar = str[0];
			// int.Parse throws when the text after the character is not an integer.
			int count = int.Parse(str.Substring(1));
			_dict.Add(Core.decorator.allDecorDatasByChar[decorChar], count);
			_totalCount += count;
		}
	}
	public string GetString()
	{
		StringBuilder sb = RXUtils.sb;
		sb.Length = 0;
		bool isFirst = true;
		// Field order follows dictionary enumeration, not catalogue order.
		foreach (var kvp in _dict) {
			if (isFirst)
			{
				isFirst = false;
				sb.Append(kvp.Key.character);
				sb.Append(kvp.Value.ToString());
			}
			else
			{
				sb.Append(";");
				sb.Append(kvp.Key.character);
				sb.Append(kvp.Value.ToString());
			}
		}
		
		return sb.ToString();
	}
	public int GetTotalCount()
	{
		return _totalCount;
	}
	/// <summary>
	/// Each item is repeated once per copy owned: {a:2, k:1} gives [a, a, k].
	/// </summary>
	public List<DecorData> GetDecorDataList()
	{
		List<DecorData> ret = new List<DecorData>();
		foreach (var kvp in _dict) {
			int count = kvp.Value;
			for (int i = 0; i < count; ++i)
			{
				ret.Add(kvp.Key);
			}
		}

		return ret;
	}
	public void ModifyDecorCount(DecorData decor, int delta)
	{
		if (_dict.ContainsKey(decor))
		{
			// An existing count is clamped at zero, and a zero count removes the entry. For
			// example, 2 with delta -5 gives 0, so the entry goes.
			int newVal = System.Math.Max(0, _dict[decor] + delta);
			if (newVal == 0)
			{
				_dict.Remove(decor);
			}
			else
			{
				_dict[decor] = newVal;
			}
		}
		else
		{
			// An item not yet in the set is added with delta as its count, unclamped.
			_dict.Add(decor, delta);
		}

		//update total count
		_totalCount = 0;
		foreach (var kvp in _dict)
		{
			_totalCount += kvp.Value;
		}
	}
	public int GetCount(DecorData decor)
	{
		if (_dict.ContainsKey(decor))
		{
			return _dict[decor];
		}

		return 0;
	}
	public void ResetDecorCounts()
	{
		_dict.Clear();
		_totalCount = 0;
	}
}
