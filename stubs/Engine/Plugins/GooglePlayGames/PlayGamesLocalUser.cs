// Stand-in for GooglePlayGames.PlayGamesLocalUser (Google Play Games plugin): a local player who is
// signed in when the code asks, remembered in signed_in.txt in the data folder; a silent sign-in
// succeeds only for a player signed in before.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		private const string SIGNED_IN_FILE = "signed_in.txt";

		public bool authenticated { get; private set; }

		internal PlayGamesLocalUser()
		{
		}

		public void Authenticate(Action<bool> callback)
		{
			Authenticate(callback, false);
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			string path = Path.Combine(Application.persistentDataPath, SIGNED_IN_FILE);
			if (!silent)
			{
				File.WriteAllText(path, "local player\n");
				authenticated = true;
			}
			else if (File.Exists(path))
			{
				authenticated = true;
			}
			if (callback != null) callback(authenticated);
		}
	}
}
