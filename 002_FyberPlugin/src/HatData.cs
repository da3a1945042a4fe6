/*
 * HatData is one hat's catalogue entry, and its constructor looks up the small atlas element at
 * "Hats/small/" plus the hat's name. HatSet keeps a count per hat and a cached total, and converts
 * to and from a string of ';'-separated entries, each a hat's key character followed by a decimal
 * count, as in "b2;S1".
 */
using System.Collections.Generic;
using System.Text;

public class HatData
{
	public string name;

	public char character;

	public string title;

	public FAtlasElement smallElement;

	public FAtlasElement bigElement;

	public int cost;

	public bool costIsBux;

	public HatData(string name, char character, string title, int cost, bool costIsBux)
	{
		this.name = name;
		this.character = character;
		this.title = title;
		smallElement = Futile.atlasManager.GetElementWithName("Hats/small/" + name);
		this.cost = cost;
		this.costIsBux = costIsBux;
	}
}
public class HatSet
{
	private Dictionary<HatData, int> _dict;

	private int _totalCount;

	public HatSet()
	{
		_dict = new Dictionary<HatData, int>();
		_totalCount = 0;
	}

	/// <summary>
	/// Empty segments are skipped, so "b2;;S1" gives b=2 and S=1 with a total of 3. A character
	/// with no registered hat, or a key already in the map, makes the lookup or Add throw, because
	/// the map itself is not cleared here.
	/// </summary>
	public void ParseString(string hatString)
	{
		_totalCount = 0;
		if (hatString == string.Empty)
		{
			return;
		}
		string[] entries = hatString.Split(';');
		int numEntries = entries.Length;
		for (int i = 0; i < numEntries; i++)
		{
			string entry = entries[i];
			if (!(entry == string.Empty))
			{
				char key = entry[0];
				int count = int.Parse(entry.Substring(1));
				_dict.Add(Core.hatter.allHatDatasByChar[key], count);
				_totalCount += count;
			}
		}
	}

	public string GetString()
	{
		// The builder is shared through RXUtils, so it is emptied first, and entries come out in
		// dictionary enumeration order.
		StringBuilder sb = RXUtils.sb;
		sb.Length = 0;
		bool isFirst = true;
		foreach (KeyValuePair<HatData, int> item in _dict)
		{
			if (isFirst)
			{
				isFirst = false;
				sb.Append(item.Key.character);
				sb.Append(item.Value.ToString());
			}
			else
			{
				sb.Append(";");
				sb.Append(item.Key.character);
				sb.Append(item.Value.ToString());
			}
		}
		return sb.ToString();
	}

	public int GetTotalCount()
	{
		return _totalCount;
	}

	public List<HatData> GetHatDataList()
	{
		List<HatData> list = new List<HatData>();
		foreach (KeyValuePair<HatData, int> item in _dict)
		{
			int value = item.Value;
			for (int i = 0; i < value; i++)
			{
				list.Add(item.Key);
			}
		}
		return list;
	}

	public void ModifyHatCount(HatData hat, int delta)
	{
		// An existing count is clamped at zero and dropped from the map when it reaches zero,
		// while a new hat is stored with delta exactly as given.
		if (_dict.ContainsKey(hat))
		{
			int count = System.Math.Max(0, _dict[hat] + delta);
			if (count == 0)
			{
				_dict.Remove(hat);
			}
			else
			{
				_dict[hat] = count;
			}
		}
		else
		{
			_dict.Add(hat, delta);
		}
		_totalCount = 0;
		foreach (KeyValuePair<HatData, int> item in _dict)
		{
			_totalCount += item.Value;
		}
	}

	public int GetCount(HatData hat)
	{
		if (_dict.ContainsKey(hat))
		{
			return _dict[hat];
		}
		return 0;
	}

	public void ResetHatCounts()
	{
		_dict.Clear();
		_totalCount = 0;
	}
}
