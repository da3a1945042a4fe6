/*
 * A named map from string identifiers to integer amounts. It is stored in a parent JSON dictionary
 * under its own name as one stringified value. dict stays null until InitDefault or InitWithJSON
 * runs, so every other call must come after one of them.
 */
using System.Collections.Generic;

public class AccountData
{
	public string name;
	public Dictionary<string, int> dict;

	public AccountData (string name)
	{
		this.name = name;
	}

	public void Clear() {
		dict.Clear();
	}

	public int Get (string identifier)
	{
		// TryGetValue leaves amount at 0 when the key is missing, so unknown identifiers read as
		// zero.
		int amount;
		dict.TryGetValue(identifier, out amount);

		return amount;
	}

	public int Set (string identifier, int amount = 1)
	{
		if (dict.ContainsKey(identifier)) {
			dict[identifier] = amount;
		} else {
			dict.Add (identifier, amount);
		}
		
		return amount;
	}

	public int Modify (string identifier, int delta)
	{
		// A missing key starts from the delta itself: Modify("a", 5) then Modify("a", -2) returns
		// 5, then 3.
		int modifiedAmount;

		if (dict.ContainsKey(identifier)) {
			modifiedAmount = dict[identifier] + delta;
			dict[identifier] = modifiedAmount;
		} else {
			dict.Add (identifier, delta);
			modifiedAmount = delta;
		}

		return modifiedAmount;
	}

	public void InitDefault ()
	{
		this.dict = new Dictionary<string, int> ();
	}

	public void InitWithJSON (Dictionary<string, object> inputDict)
	{
		object dictObject;
		if (inputDict.TryGetValue (name, out dictObject)) {
			this.dict = DZUtils.DictifyString(dictObject.ToString());
		} else {
			InitDefault();
		}
	}

	public void WriteJSON (Dictionary<string, object> outputDict)
	{
		// Dictionary.Add throws if outputDict already holds this name, so each account name must
		// be unique within one output.
		outputDict.Add (name, DZUtils.StringifyDict(this.dict));
	}
}
