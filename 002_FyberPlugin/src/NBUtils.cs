/*
 * Static helpers: an MD5 hex digest of a string's UTF-8 bytes, the device's unique identifier from
 * Unity, and an empty log method.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class NBUtils
{
    public static string CalculateMD5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] bytes = encoder.GetBytes(input);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
        byte[] hash = md5.ComputeHash(bytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, so 0x0a gives "0a".
            sb.Append(Convert.ToString(hash[i], 16).PadLeft(2, '0'));
        }

        // Sixteen bytes already make 32 characters, so this pad changes nothing.
        return sb.ToString().PadLeft(32,'0');
    }

    public static string DeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static void Log(object msg) 
    {
    }
}
