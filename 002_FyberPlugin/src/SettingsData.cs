/*
 * This device's settings, kept in the local save (not the cloud): sound effects and music on or
 * off, toddler mode, the last news version shown, and the two sleep notifications. Flags are
 * written as "1"/"0". Init applies the sound settings to the audio managers; Core calls it after
 * loading, and the advanced options call it again after a reset.
 */
using System.Collections.Generic;

public class SettingsData : ManageableData
{
	public bool sfxOn;
	public bool musicOn;
	public bool toddlerModeOn;
	public int newsVersion;
	public bool shouldShowFirstAnimalSleepNotification;
	public bool shouldShowAllAnimalsSleepNotification;

	public SettingsData() : base("SettingsData")
	{
	}

	public void Init()
	{
		Core.audioManager.fxManager.isMuted = !sfxOn;
		Core.audioManager.musicManager.isMuted = !musicOn;
	}

	public override void InitDefault()
	{
		sfxOn = true;
		musicOn = true;
		toddlerModeOn = false;
		newsVersion = 0;
		shouldShowFirstAnimalSleepNotification = true;
		shouldShowAllAnimalsSleepNotification = true;
	}

	public override void InitWithJSON(Dictionary<string, object> dict)
	{
		sfxOn = dict.GetInt("sfxOn", 1) == 1;
		musicOn = dict.GetInt("musicOn", 1) == 1;
		toddlerModeOn = dict.GetInt("toddlerModeOn", 0) == 1;
		newsVersion = dict.GetInt("newsVersion", 0);
		shouldShowFirstAnimalSleepNotification = dict.GetInt("shouldShowFirstAnimalSleepNotification", 1) == 1;
		shouldShowAllAnimalsSleepNotification = dict.GetInt("shouldShowAllAnimalsSleepNotification", 1) == 1;
	}

	public override Dictionary<string, object> GetJSON()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["sfxOn"] = sfxOn ? "1" : "0";
		dict["musicOn"] = musicOn ? "1" : "0";
		dict["toddlerModeOn"] = toddlerModeOn ? "1" : "0";
		dict["newsVersion"] = newsVersion.ToString();
		dict["shouldShowFirstAnimalSleepNotification"] = shouldShowFirstAnimalSleepNotification ? "1" : "0";
		dict["shouldShowAllAnimalsSleepNotification"] = shouldShowAllAnimalsSleepNotification ? "1" : "0";
		return dict;
	}
}
