// Stand-in for Prime31's P31Prefs (not Prime31's code): key-value preferences kept in a file under
// Application.persistentDataPath, so they survive a restart as PlayerPrefs do.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "P31Prefs.txt");
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('\t', 2)))
							values[pair[0]] = pair[1];
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool hasKey(string key) { return Values.ContainsKey(key); }

		public static int getInt(string key) { return getInt(key, 0); }

		public static int getInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : defaultValue;
		}

		public static void setInt(string key, int value) { Set(key, value.ToString()); }

		public static bool getBool(string key) { return Values.TryGetValue(key, out string value) && value == "True"; }

		public static void setBool(string key, bool value) { Set(key, value.ToString()); }

		public static string getString(string key) { return Values.TryGetValue(key, out string value) ? value : null; }

		public static void setString(string key, string value) { Set(key, value); }
	}
}
