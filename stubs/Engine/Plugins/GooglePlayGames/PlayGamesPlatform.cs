// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): the social platform once
// activated. Scores and achievement progress are kept in memory, and their screens printed, as on the
// local platform it extends; the cloud save slots are kept in cloud_state.json in the folder
// CLOUD_DATA_PATH names, else in the data folder, and need a signed-in player and cloud save enabled.
// An engine reset signs the player out and forgets scores.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		private const string CLOUD_FILE = "cloud_state.json";

		private static PlayGamesClientConfiguration _config;
		private static PlayGamesPlatform _instance;

		static PlayGamesPlatform()
		{
			EngineLoop.OnReset += Forget;
		}

		private PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

		private PlayGamesPlatform()
		{
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			_config = config;
		}

		// Makes the platform Social.Active and returns it
		public static PlayGamesPlatform Activate()
		{
			if (_instance == null) _instance = new PlayGamesPlatform();
			Social.Active = _instance;
			return _instance;
		}

		public override ILocalUser localUser
		{
			get { return _localUser; }
		}

		public bool IsAuthenticated()
		{
			return _localUser.authenticated;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			PrintScreen("Leaderboards", System.Linq.Enumerable.Where(scores, item => item.Key == leaderboardId));
		}

		// Answers at once: the slot's bytes (empty when nothing was saved), or a failure when no
		// player is signed in or cloud save was not enabled at initialization
		public void LoadState(int slot, OnStateLoadedListener listener)
		{
			if (!IsCloudReady())
			{
				if (listener != null) listener.OnStateLoaded(false, slot, null);
				return;
			}
			string saved;
			byte[] data = ReadSlots().TryGetValue(slot.ToString(), out saved) ? Convert.FromBase64String(saved) : new byte[0];
			if (listener != null) listener.OnStateLoaded(true, slot, data);
		}

		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
		{
			if (!IsCloudReady())
			{
				if (listener != null) listener.OnStateSaved(false, slot);
				return;
			}
			Dictionary<string, string> slots = ReadSlots();
			slots[slot.ToString()] = Convert.ToBase64String(data ?? new byte[0]);
			Dictionary<string, object> json = new Dictionary<string, object>();
			foreach (KeyValuePair<string, string> pair in slots)
			{
				json[pair.Key] = pair.Value;
			}
			string path = CloudPath();
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, Json.Serialize(json));
			if (listener != null) listener.OnStateSaved(true, slot);
		}

		private bool IsCloudReady()
		{
			return _localUser.authenticated && _config.isCloudSaveEnabled;
		}

		private static string CloudPath()
		{
			string folder = Environment.GetEnvironmentVariable("CLOUD_DATA_PATH");
			if (string.IsNullOrEmpty(folder)) folder = Application.persistentDataPath;
			return Path.Combine(folder, CLOUD_FILE);
		}

		// Slot number (as text) to base64 bytes; an unreadable file counts as empty
		private static Dictionary<string, string> ReadSlots()
		{
			Dictionary<string, string> slots = new Dictionary<string, string>();
			string path = CloudPath();
			if (!File.Exists(path)) return slots;
			Dictionary<string, object> json = Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>;
			if (json == null) return slots;
			foreach (KeyValuePair<string, object> pair in json)
			{
				string value = pair.Value as string;
				if (value == null) continue;
				try
				{
					Convert.FromBase64String(value);
					slots[pair.Key] = value;
				}
				catch (FormatException)
				{
				}
			}
			return slots;
		}

		// The one platform object stays (the game keeps it in statics, as AndroidCloudBinding does
		// across a restart in the host), with a signed-out player and nothing reported
		private static void Forget()
		{
			if (_instance != null)
			{
				_instance._localUser = new PlayGamesLocalUser();
				_instance.scores.Clear();
				_instance.progress.Clear();
			}
			_config = default(PlayGamesClientConfiguration);
		}
	}
}
