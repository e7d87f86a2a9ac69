// Part of the UnityEngine stand-in (the engine can't be had here): the player's preferences, kept for real in
// a file under Application.persistentDataPath (read on first use, written on each change and on Save).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values_;

		static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.bin"); } }

		static Dictionary<string, string> values
		{
			get
			{
				if (values_ != null) return values_;
				values_ = new Dictionary<string, string>();
				if (!File.Exists(path)) return values_;
				using (var r = new BinaryReader(File.OpenRead(path)))
					for (int n = r.ReadInt32(); n > 0; n--) values_[r.ReadString()] = r.ReadString();
				return values_;
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }

		public static void Save()
		{
			string tmp = path + ".tmp";
			using (var w = new BinaryWriter(File.Create(tmp)))
			{
				w.Write(values.Count);
				foreach (KeyValuePair<string, string> kv in values) { w.Write(kv.Key); w.Write(kv.Value ?? ""); }
			}
			File.Move(tmp, path, true);
		}
	}
}
