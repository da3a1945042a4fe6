/*
 * Keeps one set of cloud keys per device, tagged with a random device slug kept in PlayerPrefs. It
 * writes data blobs, a progress summary and a device name there. On load it lists every device
 * that wrote a name key, builds a CloudSave for each, and picks the other device's save with the
 * highest xp above the local player's. Writes happen only when the binding reported available at
 * construction or at the last CheckAvailability call, and the social user is signed in.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class CloudManager
{
	public string deviceSlug;
	public bool isAvailable;

	public string simpleName = "Cloud";

	public CloudManager ()
	{
		this.simpleName = "Cloud";
		// The slug is created once and then reused, so this device always writes to the same keys.
		if (PlayerPrefs.HasKey("DeviceSlug")) {
			this.deviceSlug = PlayerPrefs.GetString("DeviceSlug");
		} else {
			this.deviceSlug = RXRandom.GenerateRandomString(20);
			PlayerPrefs.SetString("DeviceSlug", this.deviceSlug);
		}

		CheckAvailability ();
	}

	public void CheckAvailability ()
	{
		this.isAvailable = AndroidCloudBinding.GetInstance().IsAvailable();
	}

	public void Save (string name, string dataString)
	{
		if (!this.isAvailable) return;

		if (Social.localUser.authenticated) {
			// Keys take the form device_<name>_<slug>. CloudSave reads device_global_,
			// device_summary_ and device_name_, so a data blob is read back only when name is
			// global.
			AndroidCloudBinding.GetInstance().SetString("device_"+name+"_"+this.deviceSlug, dataString);
		}
	}

	public void SaveSummary ()
	{
		Dictionary<string, string> summaryDict = new Dictionary<string, string>();
		summaryDict.Add("version", Core.dataVersion.ToString());
		summaryDict.Add("ticks", Core.playerData.ticks.ToString());
		summaryDict.Add("coins", Core.playerData.coins.ToString());
		summaryDict.Add("bux", Core.playerData.bux.ToString());
		summaryDict.Add("xp", Core.playerData.xp.ToString());
		summaryDict.Add("animalsInZoo", Core.zooData.GetZooAnimalCount().ToString());
		summaryDict.Add("animalsFreed", Core.zooData.GetZooFreedCount().ToString());
		summaryDict.Add("zoopediaPurchased", StoreManager.ZoopediaPurchased ? "1" : "0");
		
		string summaryString = DZUtils.StringifyStringDict(summaryDict);
		
		Save("summary", summaryString);

		Save("name", "Android Device");
		AndroidCloudBinding.GetInstance().SaveToCloud();
	}

	public List<CloudSave> LoadCloudSaves()
	{
		List<CloudSave> saves = new List<CloudSave>();
		
		foreach (string key in AndroidCloudBinding.GetInstance().GetAllKeys()) {
			string keyString = key.ToString();
			DZDebug.Log(key.ToString());
			// Assumes the device_<name>_<slug> layout: device_name_abc splits into device, name
			// and abc, and abc becomes the slug.
			if (keyString.Contains("device_name")) {
				string[] split = keyString.Split('_');
				
				string slug = split[2];
				
				CloudSave save = new CloudSave(slug);
				
				saves.Add(save);
			}
		}
		
		return saves;
	}
	
	public void DeleteAllSaves() {
		List<CloudSave> saves = LoadCloudSaves();
		
		for (int i = 0; i < saves.Count; i++) {
			saves[i].Delete();
		}
	}

	public CloudSave FindBestSave (List<CloudSave> saves)
	{
		if (saves == null) return null;
		
		CloudSave bestSave = null;

		for (int i = 0; i < saves.Count; i++) {
			CloudSave save = saves[i];
			// This runs for every save, this device's included, so a purchase recorded by any
			// device sets the local flag.
			if (save.summary.zoopediaPurchased == 1) StoreManager.SetZoopediaPurchased(true);
			
			// Saves from this device, and saves not ahead of the local xp, are skipped. Among the
			// rest the highest xp wins, and a tie keeps the earlier save. With local xp 100 and
			// other-device saves at 300 and 400, the 400 save is returned; with none above 100 the
			// result is null.
			if (save.deviceSlug != this.deviceSlug && save.summary.xp > Core.playerData.xp) {
				if (bestSave == null) {
					bestSave = save;
				}
				else {
					if (bestSave.summary.xp < save.summary.xp) {
						bestSave = save;
					}
				}
			}
		}
		
		return bestSave;
	}

	public CloudSave LoadBestSave ()
	{
		if (!this.isAvailable) return null;
		
		List<CloudSave> saves = LoadCloudSaves();

		CloudSave bestSave = FindBestSave(saves);
		
		return bestSave;
	}
}
