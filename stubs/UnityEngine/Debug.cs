// Stands in for UnityEngine.Debug: log lines go to the console and to EngineHost.Logs.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { EngineHost.Write("Log", message); }
		public static void LogWarning(object message) { EngineHost.Write("Warning", message); }
		public static void LogError(object message) { EngineHost.Write("Error", message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
	}
}
