/*
 * Saves a fixed set of ManageableData blocks as one JSON file named after the slug in
 * persistentDataPath, with an _alt copy as backup. Loading reads the main file, or the backup when
 * asked or when the main file is missing, and gives each block its own sub-dictionary. After a
 * good load from the main file, it rewrites the backup from it. Saving serializes every block and
 * writes the main file; when shouldSaveToCloud is set, it also pushes the data and a summary
 * through Core.cloudManager. Update runs that save every SAVE_TIME seconds outside the bus
 * section.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class DataManager
{
	public string slug;

	public float SAVE_TIME = 30;
	public bool shouldSaveToCloud;
	public bool wasDataCorrupt;
	public int saveCount;

	protected float _timeUntilSave;

	protected ManageableData[] _manageableDatas;

	public DataManager (string slug, params ManageableData[] manageableDatas)
	{
		this.slug = slug;
		this._manageableDatas = manageableDatas;
		this._timeUntilSave = this.SAVE_TIME;
	}

	private void LoadDefaults ()
	{
		DZDebug.Log("Loading defaults for DataManager: "+this.slug);
		for (int i = 0; i < this._manageableDatas.Length; i++) {
			ManageableData md = this._manageableDatas[i];
			md.InitDefault();
		}
	}

	public void Update ()
	{
		Section s = Core.sectionManager.currentSection;
		// The countdown stops while there is no section or during the bus section, and resumes
		// where it was.
		if (s == null || s.sectionType == SectionType.Bus) return;

		this._timeUntilSave -= Time.deltaTime;
		if (this._timeUntilSave <= 0) {
			this._timeUntilSave = this.SAVE_TIME;
			this.SaveDataToFile ();
		}
	}

	public void LoadDataFromFile (bool shouldLoadAltFile)
	{
		string dataString = string.Empty;
		string filepath = Application.persistentDataPath + Path.DirectorySeparatorChar + this.slug + ".data";

		bool loadedFromAltFile = false;
		
		// A missing main file falls through to the backup. If neither exists, dataString stays
		// empty and defaults load.
		if (!shouldLoadAltFile && File.Exists (filepath)) {
			dataString = File.ReadAllText (filepath);
		} else {
			loadedFromAltFile = true;
			string filepathAlt = Application.persistentDataPath + Path.DirectorySeparatorChar + this.slug + "_alt.data";
			if (File.Exists(filepathAlt)) {
				dataString = File.ReadAllText (filepathAlt);
			}
		}

		LoadDataFromString (dataString, loadedFromAltFile);
	}

	public void LoadDataFromString (string dataString, bool loadedFromAltFile)
	{
		// Empty input, and JSON that is not an object, both mark the data corrupt and reset every
		// block to its defaults.
		if (dataString == null || dataString == string.Empty) {
			this.wasDataCorrupt = true;
			DZDebug.Log("Loading defaults for "+this.slug);
			LoadDefaults ();
			return;
		}
		
		Dictionary<string, object> dict = Json.Deserialize (dataString) as Dictionary<string, object>;
		if (dict == null) {
			this.wasDataCorrupt = true;
			DZDebug.Log("couldn't deserialize "+dataString);
			LoadDefaults();
			return;
		} 

		DZDebug.Log("loading "+this.slug);

		for (int i = 0; i < this._manageableDatas.Length; i++) {
			ManageableData md = this._manageableDatas[i];
			// Each block's value is itself a JSON string, so it is deserialized a second time. A
			// block absent from the file gets its defaults, so a file without some blocks still
			// loads.
			if (dict.ContainsKey(md.slug)) {
				string data = dict[md.slug].ToString();
				md.InitWithJSON(Json.Deserialize(data) as Dictionary<string, object>);
			} else {
				md.InitDefault();
			}
		}

		// The backup is written only after a load from the main file, so a load from the backup
		// never overwrites it. SaveDataStringToFile also pushes to the cloud when
		// shouldSaveToCloud is set, so this write can reach the cloud too.
		if (!loadedFromAltFile) {
			DZDebug.Log("Loaded save file successfully. Creating backup Alt file.");
			this.SaveDataStringToFile(dataString, true);
		}
	}

	public string GetSaveDataString ()
	{
		Dictionary<string, object> outputDict = new Dictionary<string, object> ();

		for (int i = 0; i < this._manageableDatas.Length; i++) {
			ManageableData md = this._manageableDatas[i];
			// Stored as a serialized string rather than a nested object, which matches the second
			// deserialize in LoadDataFromString.
			outputDict[md.slug] = Json.Serialize(md.GetJSON());
		}

		string dataString = Json.Serialize (outputDict);
		return dataString;
	}

	public void SaveDataStringToFile (string dataString, bool writeToAltFile)
	{
		string altSuffix = writeToAltFile ? "_alt" : string.Empty;
		string filepath = Application.persistentDataPath + Path.DirectorySeparatorChar + this.slug + altSuffix + ".data";

		DZDebug.Log ("saving to "+filepath);

		File.WriteAllText (filepath, dataString);

		if (this.shouldSaveToCloud) {
			Core.cloudManager.Save(this.slug, dataString);
			Core.cloudManager.SaveSummary();
		}
	}

	public void SaveDataToFile ()
	{
		this.saveCount++;
		DZDebug.Log ("Saving DataManager: " + this.slug + "...");
		// Resetting the countdown here means a direct call also puts off the next timed save by a
		// full SAVE_TIME.
		this._timeUntilSave = this.SAVE_TIME;

		string dataString = this.GetSaveDataString ();
		this.SaveDataStringToFile(dataString, false);
	}

	public void Clear() {
		string filepath = Application.persistentDataPath + Path.DirectorySeparatorChar + this.slug + ".data";
		
		if (File.Exists (filepath)) {
			DZDebug.Log("deleting "+filepath);
			File.Delete(filepath);
		}
		
		string filepathAlt = Application.persistentDataPath + Path.DirectorySeparatorChar + this.slug + "_alt.data";
		
		if (File.Exists(filepathAlt)) {
			DZDebug.Log("deleting "+filepathAlt);
			File.Delete (filepathAlt);
		}
	}
}
