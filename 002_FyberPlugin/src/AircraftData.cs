/*
 * Maps each aircraft type to fixed placement offsets and sound settings, chosen once in the
 * constructor by a switch over the type. The slug, title and type are stored as given, and the
 * other fields are filled from the matching case. Every aircraft of one type therefore starts with
 * the same numbers. All fields stay public and can be changed after construction.
 */
using UnityEngine;

public class AircraftData
{
	public string slug;
	public string title;
	public AircraftType type;
	public float xOffset;
	public float yOffset;
	public string soundName;
	public float soundVolume;
	public float soundPitch;
	
	public AircraftData(string slug, string title, AircraftType type)
	{
		this.slug = slug;
		this.title = title;
		this.type = type;
		// Set before the switch because several cases never assign yOffset, so they rely on this
		// zero.
		yOffset = 0f;
		// A type with no case here keeps the field defaults: xOffset 0, soundName null, and
		// soundVolume and soundPitch 0.
		switch (type)
		{
			case AircraftType.Balloon:
				xOffset = 0f;
				soundName = "Balloon";
				soundVolume = 0.2f;
				soundPitch = 1f; 
				break;
			case AircraftType.Ultralight:
				xOffset = 5f;
				yOffset = 3f;
				soundName = "Heli";
				soundVolume = 0.15f;
				soundPitch = 1.3f;
				break;
			case AircraftType.SmallHeli:
				xOffset = 5f;
				yOffset = 1f;
				soundName = "Heli";
				soundVolume = 0.22f;
				soundPitch = 1.2f;
				break;
			case AircraftType.LargeHeli:
				xOffset = 5f;
				yOffset = 2f;
				soundName = "Heli";
				soundVolume = 0.29f;
				soundPitch = 1.1f; 
				break;
			case AircraftType.DualRotor:
				xOffset = 0f;
				soundName = "Heli";
				soundVolume = 0.3f;
				soundPitch = 1.1f;  
				break;
			case AircraftType.Blimp:
				xOffset = 2f;
				yOffset = 5f;
				soundName = "Balloon";
				soundVolume = 0.3f;
				soundPitch = 1f; 
				break;
			// Warper and Timeboni hold identical values, as do LargeHeli and FiftySeven, and
			// MoonRocket and MarsRocket; editing one case does not change its twin.
			case AircraftType.Warper:
				xOffset = 0f;
				soundName = "Warp";
				soundVolume = 0.1f;
				soundPitch = 1.5f; 
				break;
			case AircraftType.Timeboni:
				xOffset = 0f;
				soundName = "Warp";
				soundVolume = 0.1f;
				soundPitch = 1.5f; 
				break;
			case AircraftType.FiftySeven:
				xOffset = 5f;
				yOffset = 2f;
				soundName = "Heli";
				soundVolume = 0.29f;
				soundPitch = 1.1f; 
				break;
			case AircraftType.Gondola:
				xOffset = 0f;
				yOffset = 0f;
				soundName = "Heli";
				soundVolume = 0.29f;
				soundPitch = 1.2f; 
				break;
			case AircraftType.MoonRocket: 
				xOffset = 0f;
				yOffset = 0f;
				soundName = "Balloon";
				soundVolume = 0.5f;
				soundPitch = 0.5f; 
				break;
			case AircraftType.MarsRocket: 
				xOffset = 0f;
				yOffset = 0f;
				soundName = "Balloon";
				soundVolume = 0.5f;
				soundPitch = 0.5f; 
				break;
		}
	}
}
