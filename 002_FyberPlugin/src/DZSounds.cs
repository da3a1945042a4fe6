/*
 * Holds the resource paths of the three music tracks as static strings.
 */
using UnityEngine;

		
public class DZSounds {
	public DZSounds ()
	{
	}

	public static string MUSIC_ZOO = "Music/HappyDay";
	public static string MUSIC_DISCO = "Music/DiscoTek30s";
	public static string MUSIC_RESCUE = "Music/Accoustic26";
}
