/*
 * Counts how many of each toy are owned and converts the counts to and from a string of
 * character-count pairs joined by semicolons. The total is cached and recomputed whenever the
 * counts change.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class ToySet
{
    private Dictionary<ToyData, int> _dict;
    private int _totalCount;

    public ToySet()
    {
        _dict = new Dictionary<ToyData, int>();
        _totalCount = 0;
    }

    public void ParseString(string toyString)
    {
        _totalCount = 0;

        if (toyString == string.Empty)
            return;

        string[] tuples = toyString.Split(';');

        for (int i = 0, iLen = tuples.Length; i < iLen; i++)
        {
            string s = tuples[i];

            if (s == string.Empty)
                continue;

            // Each pair is a toy's character followed by its count, e.g. "t2;b1" gives 2 of the
            // toy coded t and 1 of b, a total of 3; an unknown or repeated character throws.
            char c = s[0];
            int value = int.Parse(s.Substring(1));
            _dict.Add(Core.toyManager.allToyDatasByChar[c], value);
            _totalCount += value;
        }
    }

    public string GetString()
    {
        StringBuilder sb = RXUtils.sb;
        sb.Length = 0;

        bool firstTuple = true;

        // Writes the form ParseString reads; an empty set gives an empty string.
        foreach (KeyValuePair<ToyData, int> entry in _dict)
        {
            if (firstTuple)
            {
                firstTuple = false;

                sb.Append(entry.Key.character);
                sb.Append(entry.Value.ToString());
            }
            else
            {
                sb.Append(";");

                sb.Append(entry.Key.character);
                sb.Append(entry.Value.ToString());
            }
        }

        return sb.ToString();
    }

    public int GetTotalCount()
    {
        return _totalCount;
    }

    public List<ToyData> GetToyDataList()
    {
        List<ToyData> result = new List<ToyData>();

        foreach (KeyValuePair<ToyData, int> entry in _dict)
        {
            for (int i = 0; i < entry.Value; i++)
                result.Add(entry.Key);
        }

        return result;
    }

    public void ModifyToyCount(ToyData toy, int delta)
    {
        if (_dict.ContainsKey(toy))
        {
            // Counts are clamped at 0, and an entry that reaches 0 is removed: a count of 2 with
            // delta -5 becomes 0 and the entry disappears.
            int value = Math.Max(0, _dict[toy] + delta);

            if (value == 0)
            {
                _dict.Remove(toy);
            }
            else
            {
                _dict[toy] = value;
            }
        }
        else
        {
            _dict.Add(toy, delta);
        }

        // The total is rebuilt from all entries rather than adjusted by delta.
        _totalCount = 0;

        foreach (KeyValuePair<ToyData, int> entry in _dict)
        {
            _totalCount += entry.Value;
        }
    }

    public int GetCount(ToyData toy)
    {
        if (_dict.ContainsKey(toy))
        {
            return _dict[toy];
        }
        else
        {
            return 0;
        }
    }

    public void ResetToyCounts()
    {
        _dict.Clear();
        _totalCount = 0;
    }
}
