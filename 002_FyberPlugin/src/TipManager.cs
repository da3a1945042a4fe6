/*
 * Keeps a fixed, looping list of tips and animal facts and hands them out in order. The position
 * is saved to PlayerPrefs after each call, so the sequence carries on across sessions.
 */
using System.Collections.Generic;

using UnityEngine;

public class TipManager
{
	/// <summary>
	/// Always kept in the range 0 to Count-1 by RXMath.Mod.
	/// </summary>
	public static int index = 0;
	public static List<TipData> tipDatas = new List<TipData>();

	static TipManager ()
	{
		string tipTitle = "Did you know?";
		string factTitle = "Animal Fact";

		tipDatas.Add (new TipData(tipTitle, "You can turn off\nnotifications in the\nOptions menu."));
		tipDatas.Add (new TipData(factTitle, "Elephants are pretty big."));
		tipDatas.Add (new TipData(tipTitle, "Tap the animal tabs\nin the rescue game\nto see the animal\npatterns."));
		tipDatas.Add (new TipData(factTitle, "A group of zebras is\ncalled a 'dazzle'."));
		tipDatas.Add (new TipData(tipTitle, "Turn on Toddler Mode in\nMenu > Options > Advanced\nOptions to disable the\nStore, DiscoBux spending,\nand more."));
		tipDatas.Add (new TipData(factTitle, "The platypus is a\nmonotreme (a mammal\nthat lays eggs)."));
		tipDatas.Add (new TipData(tipTitle, "Leveling up an animal\nincreases its awake time\nand earning rate."));
		tipDatas.Add (new TipData(factTitle, "Celery isn't considered\nan animal anymore."));
		tipDatas.Add (new TipData(tipTitle, "Use the map button\nto get around your zoo\nquickly."));
		tipDatas.Add (new TipData(factTitle, "Sheep and goats are not\nthe same thing."));
		tipDatas.Add (new TipData(tipTitle, "Throw disco parties to\nkeep your animals awake\nand happy!"));
		tipDatas.Add (new TipData(factTitle, "Lions can reach speeds\nof 80 km/h in short\nbursts."));
		// This entry builds a new addition problem each time its message is requested, instead of
		// holding fixed text.
		tipDatas.Add (new MathTipData(tipTitle));
		tipDatas.Add (new TipData(tipTitle, "Learn the animal patterns\nto become an expert\nrescuer!"));
		tipDatas.Add (new TipData(factTitle, "Sasquatch is probably\nnot real."));
		tipDatas.Add (new TipData(tipTitle, "Switch aircraft in the\nhangar to rescue from\ndifferent regions."));
		tipDatas.Add (new TipData(factTitle, "Penguins don't really\nwear tuxedos."));
		tipDatas.Add (new TipData(factTitle, "A group of rhinos\nis called a 'crash'."));
		tipDatas.Add (new TipData(tipTitle, "You are reading this\ntext right now."));
		tipDatas.Add (new TipData(tipTitle, "A 1-minute disco is a\ngreat way to wake up\nall of your animals\nat once!"));

		if (PlayerPrefs.HasKey ("TipIndex")) {
			index = PlayerPrefs.GetInt ("TipIndex");
			// Wraps a saved index that might be out of range if the list has shrunk. For example,
			// a stored 25 with 20 tips gives 5.
			index = RXMath.Mod (index, tipDatas.Count);
		}
	}

	public static TipData GetNextTip ()
	{
		// Returns the current tip and then advances. With 20 tips, index 19 returns the last tip
		// and wraps to 0.
		TipData tip = tipDatas [index];
		
		index = RXMath.Mod (index + 1, tipDatas.Count);
		// Saved immediately so the next tip survives the app being closed.
		PlayerPrefs.SetInt ("TipIndex", index);
		PlayerPrefs.Save ();

		return tip;
	}
}

public class TipData
{
	public string title;
	public string message;

	public TipData (string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public virtual string GetMessage ()
	{
		return message;
	}
}

/// <summary>
/// Has an empty fixed message; GetMessage replaces it with a sum of two random numbers, checked by
/// a plain integer add.
/// </summary>
public class MathTipData : TipData
{
	public MathTipData (string title) : base(title, string.Empty)
	{
	}

	public override string GetMessage ()
	{
		int numA = RXRandom.Range (1, 1000);
		int numB = RXRandom.Range (1, 1000);
		int sum = numA + numB;

		return numA + " + " + numB + " = " + sum;
	}
}
