// Engine stand-in for PlayerPrefs: small saved values, kept in a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>key -> [kind, value]; a value read as another kind than it was set gives the default.</summary>
		static Dictionary<string, string[]> entries;
		static string file;

		public static int GetInt(string key, int defaultValue = 0) =>
			Read(key, "int", out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static string GetString(string key, string defaultValue = "") =>
			Read(key, "string", out string v) ? v : defaultValue;

		public static void SetInt(string key, int value) => Write(key, "int", value.ToString(CultureInfo.InvariantCulture));

		public static void SetFloat(string key, float value) => Write(key, "float", value.ToString("R", CultureInfo.InvariantCulture));

		public static void SetString(string key, string value) => Write(key, "string", value);

		public static bool HasKey(string key) => Entries.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Entries.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Entries.Clear();
			Save();
		}

		public static void Save()
		{
			string json = JsonSerializer.Serialize(Entries);
			File.WriteAllText(file, json);
		}

		/// <summary>(Re)reads the file of the current data folder.</summary>
		internal static void Load()
		{
			file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			entries = File.Exists(file)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
				: new Dictionary<string, string[]>();
		}

		static Dictionary<string, string[]> Entries
		{
			get
			{
				if (entries == null)
					Load();
				return entries;
			}
		}

		static bool Read(string key, string kind, out string value)
		{
			value = null;
			if (!Entries.TryGetValue(key, out string[] entry) || entry[0] != kind)
				return false;
			value = entry[1];
			return true;
		}

		/// <summary>Every change is written at once, so nothing is lost however the program ends.</summary>
		static void Write(string key, string kind, string value)
		{
			Entries[key] = new[] { kind, value };
			Save();
		}
	}
}
