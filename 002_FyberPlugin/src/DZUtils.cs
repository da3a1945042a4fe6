/*
 * Shared helpers: number and time formatting, the string form that account dictionaries and the
 * cloud summary are saved in, a colour tween, a debug file writer, and the prompts many screens
 * share (not enough bux, coins or space coins; the store; toddler mode; leaving a rescue or the
 * bus game). Commafy, GetNameForInt and GoToColor are also called as extension methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class DZUtils
{
	#region Numbers and time
	
	private static string[] _smallNames = new string[] {
		"zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
		"eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen"
	};
	
	private static string[] _tensNames = new string[] {
		"", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety"
	};
	
	/// <summary>
	/// "1234567" gives "1,234,567" and "-1500" gives "-1,500"; a decimal part is kept as it is.
	/// </summary>
	public static string Commafy (this string number)
	{
		if(string.IsNullOrEmpty(number)) return number;
		
		string sign = string.Empty;
		if(number[0] == '-' || number[0] == '+')
		{
			sign = number.Substring(0, 1);
			number = number.Substring(1);
		}
		
		string fraction = string.Empty;
		int dotIndex = number.IndexOf('.');
		if(dotIndex >= 0)
		{
			fraction = number.Substring(dotIndex);
			number = number.Substring(0, dotIndex);
		}
		
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < number.Length; i++)
		{
			// A comma goes before every group of three digits counted from the right.
			if(i > 0 && (number.Length - i) % 3 == 0) sb.Append(',');
			sb.Append(number[i]);
		}
		
		return sign + sb.ToString() + fraction;
	}
	
	/// <summary>
	/// The number as a lower-case word: 4 gives "four", 21 gives "twenty-one". From 100 up, and for
	/// negative numbers, the digits are returned.
	/// </summary>
	public static string GetNameForInt (this int number)
	{
		if(number < 0 || number >= 100) return number.ToString();
		if(number < 20) return _smallNames[number];
		
		string tens = _tensNames[number / 10];
		int ones = number % 10;
		if(ones == 0) return tens;
		return tens + "-" + _smallNames[ones];
	}
	
	public static string FormatTime (int seconds)
	{
		return FormatTime(seconds, false);
	}
	
	/// <summary>
	/// Without units the time reads as a clock: 3909 gives "1:05:09" and 309 gives "5:09". With
	/// units it reads as the two largest parts: "1d 2h", "1h 05m", "5m 09s", "9s".
	/// </summary>
	public static string FormatTime (int seconds, bool shouldShowUnits)
	{
		if(seconds < 0) seconds = 0;
		
		int days = seconds / 86400;
		int hours = (seconds / 3600) % 24;
		int totalHours = seconds / 3600;
		int minutes = (seconds / 60) % 60;
		int secs = seconds % 60;
		
		if(shouldShowUnits)
		{
			if(days > 0) return days + "d " + hours + "h";
			if(hours > 0) return hours + "h " + minutes.ToString("00") + "m";
			if(minutes > 0) return minutes + "m " + secs.ToString("00") + "s";
			return secs + "s";
		}
		
		if(totalHours > 0) return totalHours + ":" + minutes.ToString("00") + ":" + secs.ToString("00");
		return minutes + ":" + secs.ToString("00");
	}
	
	/// <summary>
	/// A save's time (DateTime ticks, UTC) as a short local date, e.g. "MAY 9, 3:05 PM".
	/// </summary>
	public static string GetTicksAsDateString (long ticks)
	{
		if(ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks) return "?";
		
		DateTime date = new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
		return date.ToString("MMM d, h:mm tt", CultureInfo.InvariantCulture).ToUpper();
	}
	
	/// <summary>
	/// The bux it costs to skip the time left: Config.BUX_COST_PER_HOUR for every started hour's
	/// share, rounded up, and never less than 1. At 3 per hour, 20 minutes costs 1 and 2.5 hours 8.
	/// </summary>
	public static int GetBuxCostForTicks (long ticks)
	{
		double hours = ticks / (double)TimeSpan.TicksPerHour;
		return Math.Max(1, (int)Math.Ceiling(hours * Config.BUX_COST_PER_HOUR));
	}
	
	#endregion
	
	/// <summary>
	/// Tweens the node's color property (sprites, slice sprites, tile maps, mesh sprites).
	/// </summary>
	public static void GoToColor (this FNode node, float duration, Color color)
	{
		Go.to(node, duration, new TweenConfig().colorProp("color", color, false));
	}
	
	#region Saved dictionaries
	
	// Entries are written as key:value and joined with commas. A backslash, comma or colon inside a
	// key or value is written with a backslash before it, so any string survives the round trip.
	
	public static string StringifyDict (Dictionary<string, int> dict)
	{
		StringBuilder sb = new StringBuilder();
		if(dict == null) return string.Empty;
		
		foreach(KeyValuePair<string, int> pair in dict)
		{
			if(sb.Length > 0) sb.Append(',');
			AppendEscaped(sb, pair.Key);
			sb.Append(':');
			sb.Append(pair.Value.ToString(CultureInfo.InvariantCulture));
		}
		
		return sb.ToString();
	}
	
	/// <summary>
	/// Reads what StringifyDict wrote. Entries whose value is not a whole number are skipped.
	/// </summary>
	public static Dictionary<string, int> DictifyString (string input)
	{
		Dictionary<string, int> dict = new Dictionary<string, int>();
		
		foreach(string[] pair in SplitEntries(input))
		{
			int value;
			if(int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				dict[pair[0]] = value;
			}
		}
		
		return dict;
	}
	
	public static string StringifyStringDict (Dictionary<string, string> dict)
	{
		StringBuilder sb = new StringBuilder();
		if(dict == null) return string.Empty;
		
		foreach(KeyValuePair<string, string> pair in dict)
		{
			if(sb.Length > 0) sb.Append(',');
			AppendEscaped(sb, pair.Key);
			sb.Append(':');
			AppendEscaped(sb, pair.Value ?? string.Empty);
		}
		
		return sb.ToString();
	}
	
	public static Dictionary<string, string> DictifyStringDictString (string input)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		
		foreach(string[] pair in SplitEntries(input))
		{
			dict[pair[0]] = pair[1];
		}
		
		return dict;
	}
	
	private static void AppendEscaped (StringBuilder sb, string text)
	{
		for(int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if(c == '\\' || c == ',' || c == ':') sb.Append('\\');
			sb.Append(c);
		}
	}
	
	/// <summary>
	/// Splits "key:value,key:value" into [key, value] pairs, undoing the escapes. An entry without a
	/// colon is skipped.
	/// </summary>
	private static List<string[]> SplitEntries (string input)
	{
		List<string[]> entries = new List<string[]>();
		if(string.IsNullOrEmpty(input)) return entries;
		
		StringBuilder key = new StringBuilder();
		StringBuilder value = new StringBuilder();
		bool isInValue = false;
		bool isEscaped = false;
		
		for(int i = 0; i <= input.Length; i++)
		{
			bool isEnd = i == input.Length;
			char c = isEnd ? ',' : input[i];
			
			if(!isEnd && isEscaped)
			{
				(isInValue ? value : key).Append(c);
				isEscaped = false;
			}
			else if(!isEnd && c == '\\')
			{
				isEscaped = true;
			}
			else if(!isInValue && c == ':')
			{
				isInValue = true;
			}
			else if(c == ',')
			{
				if(isInValue) entries.Add(new string[] { key.ToString(), value.ToString() });
				key.Length = 0;
				value.Length = 0;
				isInValue = false;
				isEscaped = false;
			}
			else
			{
				(isInValue ? value : key).Append(c);
			}
		}
		
		return entries;
	}
	
	#endregion
	
	/// <summary>
	/// Writes text to a file of that name in the persistent data folder and returns its path.
	/// </summary>
	public static string WriteTempFile (string fileName, string text)
	{
		string folder = Application.persistentDataPath;
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, fileName);
		File.WriteAllText(path, text);
		return path;
	}
	
	#region Shared prompts
	
	// The store prompts go on the store popup manager, which sits above the regular popups, so they
	// show at once even when a regular popup asked for them.
	
	public static void ShowNeedsBux ()
	{
		ShowNeeds("Need more DiscoBux!", "You don't have enough\nDiscoBux for that.\nWould you like to\nget some more?", "Get Bux!", SimpleButtonColor.Cyan, StorePopupState.Bux);
	}
	
	public static void ShowNeedsCoins ()
	{
		ShowNeeds("Need more coins!", "You don't have enough\ncoins for that.\nWould you like to\nget some more?", "Get Coins!", SimpleButtonColor.Orange, StorePopupState.Coins);
	}
	
	public static void ShowNeedsSpaceCoins ()
	{
		// Space coins are sold on the coins page of the store.
		ShowNeeds("Need more space coins!", "You don't have enough\nspace coins for that.\nWould you like to\nget some more?", "Get More!", SimpleButtonColor.Green, StorePopupState.Coins);
	}
	
	/// <summary>
	/// Offers the store page; in toddler mode it only says what is missing.
	/// </summary>
	private static void ShowNeeds (string title, string message, string okText, SimpleButtonColor okColor, StorePopupState storeState)
	{
		if(Core.settingsData.toddlerModeOn)
		{
			string toddlerMessage = message.Substring(0, message.IndexOf(".") + 1);
			Core.storePopupManager.ShowPopup(new StoreAlertPopup(title, toddlerMessage, 100f, false));
			return;
		}
		
		StoreAlertPopup popup = new StoreAlertPopup(title, message, 120f, true);
		popup.okButton.mainLabel.text = okText;
		popup.okButton.color = okColor;
		// The popup's own handler closes it first, so the store opens right away.
		popup.okButton.SignalTap += delegate(SimpleButton b) {
			Core.storePopupManager.ShowPopup(new StorePopup(storeState));
		};
		Core.storePopupManager.ShowPopup(popup);
	}
	
	/// <summary>
	/// Opens the store on the page it showed last.
	/// </summary>
	public static void ShowStore ()
	{
		if(Core.settingsData.toddlerModeOn)
		{
			ShowDisabledForToddler();
			return;
		}
		
		Core.storePopupManager.ShowPopup(new StorePopup(StorePopupState.Last));
	}
	
	public static void ShowDisabledForToddler ()
	{
		AlertPopup popup = new AlertPopup("Toddler Mode", "This is turned off while\nToddler Mode is on.\nYou can change it in\nthe Advanced Options.", 120f, false);
		Core.storePopupManager.ShowPopup(popup);
	}
	
	private static AlertPopup _quitSectionPopup;
	
	public static void ShowQuitRescue ()
	{
		ShowQuitSection("Back to the zoo?", "Do you want to stop\nrescuing animals and\ngo back to your zoo?");
	}
	
	public static void ShowQuitFunkyBus ()
	{
		ShowQuitSection("Back to the zoo?", "Do you want to stop\ndriving the Funky Bus\nand go back to your zoo?");
	}
	
	/// <summary>
	/// Asks first; OK goes back to the zoo section. While the question is showing, asking again
	/// does nothing.
	/// </summary>
	private static void ShowQuitSection (string title, string message)
	{
		if(_quitSectionPopup != null && Core.popupManager.currentPopup == _quitSectionPopup) return;
		
		AlertPopup popup = new AlertPopup(title, message, 120f, true);
		popup.okButton.SignalTap += delegate(SimpleButton b) {
			Core.sectionManager.ShowSection(SectionType.Zoo);
		};
		_quitSectionPopup = popup;
		Core.popupManager.ShowPopup(popup);
	}
	
	#endregion
}
