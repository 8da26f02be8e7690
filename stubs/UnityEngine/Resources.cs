// Stands in for UnityEngine.Resources: what the host registered under a path (EngineHost.RegisterResource), else null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();

		static string Clean(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

		internal static void Add(string path, Object obj) { registered.Add(new KeyValuePair<string, Object>(Clean(path), obj)); }
		internal static void Clear() { registered.Clear(); }

		public static Object Load(string path)
		{
			path = Clean(path);
			foreach (KeyValuePair<string, Object> p in registered)
				if (p.Key == path && p.Value != null) return p.Value;
			return null;
		}

		// Everything registered at the path or in the folder (and its subfolders) of that name.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = Clean(path);
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> p in registered)
			{
				if (!(path.Length == 0 || p.Key == path || p.Key.StartsWith(path + "/"))) continue;
				if (p.Value is T t && t != null) found.Add(t);
			}
			return found.ToArray();
		}

		// Every object there is, live or asset, active or not.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.objects.ToArray())
				if (o is T t && !o.destroyed) found.Add(t);
			return found.ToArray();
		}
	}
}
