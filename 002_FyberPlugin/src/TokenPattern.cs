using System.Collections.Generic;
using System;

public class TokenPattern
{
	public int count;
	public List<ColRow> colRows = new List<ColRow>();
	
	// Each grid space is a character in the string, a "x" means its "on", anything else means its "off"
	// A new row starts with the "|" character
	// e.g. new TokenPattern("--x--|-----|-----|-----|-----")
	public TokenPattern(string patternString)
	{
		string[] rowStrings = patternString.Split(new Char[] {'|'});
		int rowCount = rowStrings.Length;
		for (int i = 0; i < rowCount; i++) {
			string rowString = rowStrings[i];
			int colCount = rowString.Length;
			for (int j = 0; j < colCount; j++) {
				char c = rowString[j];
				if (c == 'x') {
					colRows.Add(new ColRow(j, rowCount - 1 - i));
				}
			}
		}
		count = colRows.Count;
	}
}
