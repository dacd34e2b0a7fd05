// Stand-in for PreviewLabs' PlayerPrefs: typed values kept in a file under
// Application.persistentDataPath, read on first use and written by Flush.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FileName { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One line a key: name, type letter and value, tab-separated.
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FileName))
					foreach (string line in File.ReadAllLines(FileName))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						CultureInfo c = CultureInfo.InvariantCulture;
						switch (p[1])
						{
							case "i": values[p[0]] = int.Parse(p[2], c); break;
							case "f": values[p[0]] = float.Parse(p[2], c); break;
							case "b": values[p[0]] = bool.Parse(p[2]); break;
							case "l": values[p[0]] = long.Parse(p[2], c); break;
						}
					}
				return values;
			}
		}

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : kv.Value is bool ? "b" : "l";
				lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FileName, lines);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetBool(string key, bool value) { Values[key] = value; }
		public static bool GetBool(string key) { return Get(key, false); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }
		public static void SetLong(string key, long value) { Values[key] = value; }
		public static long GetLong(string key) { return Get(key, 0L); }
		public static long GetLong(string key, long defaultValue) { return Get(key, defaultValue); }
	}
}
