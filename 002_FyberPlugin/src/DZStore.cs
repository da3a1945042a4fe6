using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Check store JSON (GameStore.json) file to see if store data/prices have changed.
/// </summary>
public class DZStore : MonoBehaviour
{
	// store data won't be loaded evey frame, but only once per defined period of time in seconds
	private float _checkFreq = 600.0f;
	public static DZStore instance;

	/**********************************************/

	public static string storeURL = "http://store-data.example/store/android/dz_store_";
	public static string urlSuffix = ".json";

	/// <summary>
	/// This dictionary containes loaded store data if available and valid
	/// </summary>
	public Dictionary<string, object> storeData = null;

	/**********************************************/

	/**
	 * Setup this instance
	 */

	void Start()
	{
		instance = this;
	}

	/**
	 * Will check if loading of remote data should be possible according to the defined data update
	 * frequency (should run once per app session only) and load the remote data by calling specific method
	 */

	public void CheckForStoreIfNeeded()
	{
		DZDebug.Log("Check for store update?");
		// loading of data only every _checkFreq seconds

		float dataLastChecked = PlayerPrefs.GetFloat("DZLastStoreCheck");

		// current timestatmp

		var raidDataTsEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		TimeSpan raidDataTsSpan = DateTime.Now - raidDataTsEpoch;
		float now = (float)raidDataTsSpan.TotalSeconds;

		if (dataLastChecked == 0.0f) {
			CheckForStore();
		} else {
			float diff = now - dataLastChecked;

			if (diff >= _checkFreq) {
				CheckForStore();
			}
		}
	}

	/// <summary>
	/// Check store data remote JSON file.
	/// </summary>
	public void CheckForStore()
	{
		// Don't run store if we're in Toddler Mode
		if (Core.settingsData.toddlerModeOn)
		{
			return;
		}
		
		// store last load timestamp

		var tsEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		TimeSpan tsSpan = DateTime.Now - tsEpoch;
		PlayerPrefs.SetFloat("DZLastStoreCheck", (float)tsSpan.TotalSeconds);

		// run store localData URL query

		string storeFilePath = storeURL + Core.dataVersion  + urlSuffix + "?t=" + RXRandom.Int(99999999);
		WWW www = new WWW(storeFilePath);
		
		StartCoroutine(WaitForStoreFile(www, HandleStoreFile));
	}
	
	/// <summary>
	/// Waits for store file from remote URL.
	/// </summary>
	/// <returns>The for store file.</returns>
	/// <param name="www">Www.</param>
	/// <param name="onComplete">On complete.</param>
	
	private IEnumerator WaitForStoreFile(WWW www, Action<bool> onComplete) {
		yield return www;
		
		storeData = null;
		
		if (www.error == null && www.text != string.Empty) {
			DZDebug.Log("Store file contents: " + www.text);
			// convert JSON to object
			
			Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
			if (dict != null && onComplete != null) {
				// localData is valid
				storeData = dict;
				onComplete.Invoke(true);
			}
		}
	}
	
	/// <summary>
	/// Handler method called once store file has been read and parsed.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	
	private void HandleStoreFile(bool success) {
		// now handle the local data itself
		if (success && storeData != null) {
			int storeVersion = storeData.GetInt("v", 0);
			bool success2 = true;

			object entryObj;
			List<object> bux = null; 
			List<object> coin = null; 
			List<object> sc = null; 

			success2 = storeData.TryGetValue("b", out entryObj);
			if (success2)
				bux = (List<object>)entryObj;

			success2 = success2 && storeData.TryGetValue("c", out entryObj);
			if (success2)
				coin = (List<object>)entryObj;

			success2 = success2 && storeData.TryGetValue("sc", out entryObj);
			if (success2)
				sc = (List<object>)entryObj;

			if (success2) {
				int i = 0;
				foreach (var tmp in bux) {
					if (i < StoreManager.StoreBuxValues.Length) {
						Dictionary<string, object> itemVal = (Dictionary<string, object>)tmp;
						int amount = itemVal.GetInt("a", StoreManager.StoreBuxValues[i]);
						int sale = itemVal.GetInt("s", 0);

						Core.storeData.storeBuxValues[i] = amount;
						Core.storeData.storeBuxSales[i] = sale;

						i ++;
					}
				}

				i = 0;
				foreach (var tmp in coin) {
					if (i < StoreManager.StoreCoinValues.Length) {
						Dictionary<string, object> itemVal = (Dictionary<string, object>)tmp;
						int amount = itemVal.GetInt("a", StoreManager.StoreCoinValues[i]);
						int sale = itemVal.GetInt("s", 0);
						
						Core.storeData.storeCoinsValues[i] = amount;
						Core.storeData.storeCoinsSales[i] = sale;
						
						i ++;
					}
				}

				i = 0;
				foreach (var tmp in sc) {
					if (i < StoreManager.StoreSpaceCoinValues.Length) {
						Dictionary<string, object> itemVal = (Dictionary<string, object>)tmp;
						int amount = itemVal.GetInt("a", StoreManager.StoreSpaceCoinValues[i]);
						int sale = itemVal.GetInt("s", 0);
						
						Core.storeData.storeSpaceCoinsValues[i] = amount;
						Core.storeData.storeSpaceCoinsSales[i] = sale;
						
						i ++;
					}
				}

				StoreManager.UpdateIAPDataFromSaveData();
			}
		}
	}
}
