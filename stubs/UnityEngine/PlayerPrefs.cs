// Stands in for UnityEngine.PlayerPrefs: keys kept in one JSON file (EngineHost.PlayerPrefsPath), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		internal static void ClearCache() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				// Values live in a JSON file at the host's path, where Unity uses the platform's
				// own store, such as the registry on Windows.
				string path = EngineHost.PlayerPrefsPath;
				if (File.Exists(path))
				{
					JsonObject obj = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
					if (obj != null)
						foreach (KeyValuePair<string, JsonNode> p in obj)
						{
							JsonValue v = p.Value as JsonValue;
							if (v == null) continue;
							if (v.GetValueKind() == JsonValueKind.String) values[p.Key] = v.GetValue<string>();
							else if (v.GetValueKind() == JsonValueKind.Number) values[p.Key] = (int)v.GetValue<double>();
						}
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Each change is written to disk at once, unlike Unity, which writes on Save or when
			// the application quits.
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}
		public static string GetString(string key)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string s ? s : "";
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void Save()
		{
			JsonObject obj = new JsonObject();
			foreach (KeyValuePair<string, object> p in Values)
				obj[p.Key] = p.Value is int i ? JsonValue.Create(i) : JsonValue.Create((string)p.Value);
			string path = EngineHost.PlayerPrefsPath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, obj.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			File.Move(tmp, path, true);
		}
	}
}
