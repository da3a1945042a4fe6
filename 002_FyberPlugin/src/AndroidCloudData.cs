/*
 * Serializes a string dictionary as UTF-8 text with keys and values alternating between DIVIDER
 * markers, and parses that text back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public class AndroidCloudData
{
    public const string DIVIDER = "|-----|";

    public Dictionary<string, string> dict = new Dictionary<string, string>();

    //construct with bytes
    public AndroidCloudData(byte[] bytes)
    {
        this.ParseFromBytes(bytes);
    }

    //construct empty
    public AndroidCloudData()
    {

    }

    public void ParseFromBytes(byte[] bytes)
    {
        this.dict.Clear();

        string str = Encoding.UTF8.GetString(bytes);
        // StringSplitOptions.None keeps empty pieces, so empty keys or values survive, and empty
        // input splits into one empty piece.
        string[] splitStr = str.Split(new string[] { DIVIDER }, System.StringSplitOptions.None);

        // An odd piece count leaves the dictionary empty: empty bytes give [""] and no entries,
        // while {a:1, b:2} gives four pieces and two pairs.
        if (splitStr.Length % 2 == 0)
        {
            for (int i = 0; i < splitStr.Length; i+=2)
            {
                this.dict[splitStr[i]] = splitStr[i + 1];
            }
        }
    }

    public string GetString()
    {
        StringBuilder builder = new StringBuilder();

        List<string> keys = new List<string>(this.dict.Keys);
        for(int i = 0; i < keys.Count; i++)
        {
            builder.Append(keys[i]);
            builder.Append(DIVIDER);
            builder.Append(this.dict[keys[i]]);

            // No DIVIDER follows the last value, so n pairs split back into exactly 2n pieces.
            if (i < keys.Count - 1)
            {
                builder.Append(DIVIDER);
            }
        }

        return builder.ToString();
    }

    public byte[] GetBytes()
    {
       return Encoding.UTF8.GetBytes(this.GetString());
    }
}
