// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in PlayerPrefs.json in the data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";

		// The file's shape: one map per value type
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store _store;
		private static string _loadedFrom;

		public static int GetInt(string key)
		{
			int value;
			return Load().ints.TryGetValue(key, out value) ? value : 0;
		}

		public static float GetFloat(string key)
		{
			float value;
			return Load().floats.TryGetValue(key, out value) ? value : 0f;
		}

		public static string GetString(string key)
		{
			string value;
			return Load().strings.TryGetValue(key, out value) ? value : "";
		}

		public static bool HasKey(string key)
		{
			Store store = Load();
			return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Store store = RemoveKey(key);
			store.ints[key] = value;
			Write();
		}

		public static void SetFloat(string key, float value)
		{
			Store store = RemoveKey(key);
			store.floats[key] = value;
			Write();
		}

		public static void SetString(string key, string value)
		{
			Store store = RemoveKey(key);
			store.strings[key] = value ?? "";
			Write();
		}

		public static void DeleteAll()
		{
			_store = new Store();
			_loadedFrom = Application.persistentDataPath;
			Write();
		}

		public static void Save()
		{
			Write();
		}

		internal static void Forget()
		{
			_store = null;
			_loadedFrom = null;
		}

		// A key holds one value type at a time
		private static Store RemoveKey(string key)
		{
			Store store = Load();
			store.ints.Remove(key);
			store.floats.Remove(key);
			store.strings.Remove(key);
			return store;
		}

		// Loads lazily, and again when the data folder has changed
		private static Store Load()
		{
			string folder = Application.persistentDataPath;
			if (_store != null && _loadedFrom == folder) return _store;
			_loadedFrom = folder;
			_store = null;
			string file = Path.Combine(folder, FileName);
			if (File.Exists(file))
			{
				try
				{
					_store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file));
				}
				catch (JsonException)
				{
					_store = null;
				}
			}
			if (_store == null) _store = new Store();
			if (_store.ints == null) _store.ints = new Dictionary<string, int>();
			if (_store.floats == null) _store.floats = new Dictionary<string, float>();
			if (_store.strings == null) _store.strings = new Dictionary<string, string>();
			return _store;
		}

		private static void Write()
		{
			Store store = Load();
			string file = Path.Combine(_loadedFrom, FileName);
			File.WriteAllText(file, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
