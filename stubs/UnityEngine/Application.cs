// Stands in for UnityEngine.Application, RuntimePlatform and SystemLanguage: a desktop player, never Android.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// Always false, so code that checks for the editor takes its player path here.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")
						? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				while (!c.IsNeutralCulture && c.Parent != null && c.Parent != CultureInfo.InvariantCulture) c = c.Parent;
				SystemLanguage lang;
				return Enum.TryParse(c.EnglishName, out lang) ? lang : SystemLanguage.Unknown;
			}
		}

		/// <summary>UNITY_DATA_PATH, else a folder under the local application data (or temp) folder.</summary>
		public static string dataPath { get { return Folder("UNITY_DATA_PATH", "Data"); } }
		/// <summary>UNITY_PERSISTENT_DATA_PATH, else a folder under the local application data (or temp) folder.</summary>
		public static string persistentDataPath { get { return Folder("UNITY_PERSISTENT_DATA_PATH", "Persistent"); } }

		/// <summary>
		/// Without the variable, dataPath is a folder this method creates; in a Unity player it
		/// holds the built game's data.
		/// </summary>
		static string Folder(string variable, string sub)
		{
			string path = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(path))
			{
				string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				if (string.IsNullOrEmpty(root)) root = Path.GetTempPath();
				path = Path.Combine(root, "UnityPlayer", sub);
			}
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
