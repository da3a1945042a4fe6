/*
 * DecorPenSet tracks the decor placed in one pen's four slots and converts them to and from a
 * string of slot characters separated by ';'. ParseString resolves each character through
 * Core.decorator.allDecorDatasByChar, so the catalogue must be set up first. GetString writes the
 * same format back.
 */
using System;
using System.Text;
using UnityEngine;

public class DecorPenSet
{
	/// <summary>
	/// Exactly four slots, indexed 0 to 3; a null slot means empty.
	/// </summary>
	private DecorData[] _decorItems;

	public DecorPenSet()
	{
		_decorItems = new DecorData[4];
	}
	/// <summary>
	/// A blank field skips its slot, and so does an input with no fields; either way that slot
	/// keeps whatever it held before. For example, "a;;c;" sets slot 0 and slot 2 and leaves slots
	/// 1 and 3 unchanged.
	/// </summary>
	public void ParseString(string decorPenString)
	{
		if (decorPenString == string.Empty)
		{
			return;
		}

		string[] decorArray = decorPenString.Split(';');
		int len = decorArray.Length;

		// A wrong field count is only logged; at most the first four fields are still applied.
		if (len != 4)
		{
			DZDebug.LogError("decorPenString does not contain 4 items, as expected");
		}

		for (int i = 0; i < 4 && i < len; ++i)
		{
			string str = decorArray[i];
			if (str == string.Empty)
			{
				continue;
			}
			
			// Only the first character of a field is used, and an unknown character throws
			// KeyNotFoundException from the dictionary lookup.
			char decorChar = str[0];
			_decorItems[i] = Core.decorator.allDecorDatasByChar[decorChar];
		}
	}
	public string GetString()
	{
		// RXUtils.sb is a shared builder, so it is cleared first and copied out by ToString.
		StringBuilder sb = RXUtils.sb;
		sb.Length = 0;
		bool isFirst  = true;
		// A separator precedes every slot but the first and null slots write nothing. The result
		// therefore always has three ';': slots [a, null, c, null] give "a;;c;".
		foreach (DecorData itm in _decorItems) {
			if (isFirst)
			{
				isFirst = false;
				if (itm == null)
				{
					continue;
				}
				sb.Append(itm.character);
			}
			else
			{
				sb.Append(";");
				if (itm == null)
				{
					continue;
				}
				sb.Append(itm.character);
			}
		}

		return sb.ToString();
	}
	public void SetDecorForIndex(DecorData decor, int index)
	{
		Debug.Log("SetDecorForIndex(" + (decor == null ? "null" : decor.name) + ", " + index + ")");
		// An out-of-range index is ignored without any error.
		if (index < 0 || index >= 4)
		{
			return;
		}
		_decorItems[index] = decor;
	}
	public DecorData GetDecorAtIndex(int index)
	{
		DecorData ret = null;
		if (index >= 0 && index < 4)
		{
			ret = _decorItems[index];
		}

		return ret;
	}
	/// <summary>
	/// This returns the internal array itself, so writes through it change the set.
	/// </summary>
	public DecorData[] decorItems { get{ return _decorItems; } }
}
