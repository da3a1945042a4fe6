// Stand-in for RXDictionaryExtensions (Futile framework): typed reads from JSON-like dictionaries,
// giving the default when the key is missing or its value does not convert.
using System;
using System.Collections.Generic;
using System.Globalization;

public static class RXDictionaryExtensions
{
	public static int GetInt(this Dictionary<string, object> dict, string key, int defaultValue = 0)
	{
		object value;
		if (dict == null || !dict.TryGetValue(key, out value) || value == null) return defaultValue;
		try
		{
			if (value is string) return (int)double.Parse((string)value, CultureInfo.InvariantCulture);
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return defaultValue;
		}
	}

	public static int GetInt(this Dictionary<string, string> dict, string key, int defaultValue)
	{
		string value;
		int result;
		if (dict == null || !dict.TryGetValue(key, out value)) return defaultValue;
		return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
	}

	public static long GetLong(this Dictionary<string, object> dict, string key, long defaultValue)
	{
		object value;
		if (dict == null || !dict.TryGetValue(key, out value) || value == null) return defaultValue;
		try
		{
			if (value is string) return long.Parse((string)value, CultureInfo.InvariantCulture);
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return defaultValue;
		}
	}

	public static long GetLong(this Dictionary<string, string> dict, string key, long defaultValue)
	{
		string value;
		long result;
		if (dict == null || !dict.TryGetValue(key, out value)) return defaultValue;
		return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
	}

	public static string GetString(this Dictionary<string, object> dict, string key, string defaultValue)
	{
		object value;
		if (dict == null || !dict.TryGetValue(key, out value) || value == null) return defaultValue;
		return value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
