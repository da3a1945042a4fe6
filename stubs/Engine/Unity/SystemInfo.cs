// Stand-in for UnityEngine.SystemInfo (Unity engine): a device id made once per data folder (device_id.txt).
using System;
using System.IO;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private static string _id;
		private static string _idFolder;

		public static string deviceUniqueIdentifier
		{
			get
			{
				string folder = Application.persistentDataPath;
				if (_id != null && _idFolder == folder) return _id;
				string file = Path.Combine(folder, "device_id.txt");
				string id = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
				if (id.Length == 0)
				{
					id = Guid.NewGuid().ToString("N");
					File.WriteAllText(file, id);
				}
				_id = id;
				_idFolder = folder;
				return _id;
			}
		}

		internal static void Forget()
		{
			_id = null;
			_idFolder = null;
		}
	}
}
