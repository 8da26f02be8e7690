// Host-facing members of the engine stand-in (not part of Unity): the host plays Unity's part through these
// (player loop, build scenes, resources, prefab assets, application events, logs).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Whether Debug.Log lines are also written to the console.</summary>
		public static bool LogToConsole = true;
		/// <summary>Every line logged through Debug (warnings, errors and exceptions with a prefix).</summary>
		public static readonly List<string> Logs = new List<string>();
		/// <summary>Raised by Reset, so that stand-ins with static state can clear it.</summary>
		public static event Action Resetting;

		static string prefsPath;
		/// <summary>The PlayerPrefs file: PLAYERPREFS_FILE, else playerprefs.json in Application.persistentDataPath.</summary>
		public static string PlayerPrefsPath
		{
			get
			{
				if (prefsPath != null) return prefsPath;
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(env) ? System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.json") : env;
			}
			set { prefsPath = value; PlayerPrefs.ClearCache(); }
		}

		internal static void Write(string kind, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string line = kind == "Log" ? text : kind + ": " + text;
			lock (Logs) Logs.Add(line);
			if (LogToConsole) Console.WriteLine(line);
		}

		/// <summary>Destroys everything and clears scenes, resources, time, PlayerPrefs cache and the logs.</summary>
		public static void Reset()
		{
			Action handler = Resetting;
			if (handler != null) handler();
			Engine.Reset();
			SceneManager.ClearHandlers();
			Resources.Clear();
			Time.Reset();
			PlayerPrefs.ClearCache();
			lock (Logs) Logs.Clear();
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.Advance(Math.Max(0f, deltaTime));
			Engine.ProcessSceneLoads();
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (mb.isOn && !mb.started && !mb.destroyed) { mb.started = true; Engine.Call(mb, "Start"); }
			CallAll("Update");
			Coroutine.Resume(false);
			RunInvokes();
			CallAll("LateUpdate");
			Coroutine.Resume(true);
			Engine.ProcessDestroys();
			Time.frameCount++;
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (mb.isOn && mb.started && !mb.destroyed) Engine.Call(mb, message);
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in Engine.invokes.ToArray())
			{
				if (t.cancelled || t.due > Time.time) continue;
				if (t.owner.destroyed) { t.cancelled = true; continue; }
				if (t.rate > 0f) t.due += t.rate; else t.cancelled = true;
				if (!Engine.Call(t.owner, t.method))
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
		}

		/// <summary>Runs frames for the given (unscaled) time.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0f; t < seconds - deltaTime * 0.001f; t += deltaTime) Step(deltaTime);
		}

		/// <summary>Runs frames until the condition holds (true) or the time is up (false).</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0f; !condition(); t += deltaTime)
			{
				if (t >= maxSeconds) return false;
				Step(deltaTime);
			}
			return true;
		}

		/// <summary>The scenes of the build settings; the index is the build index.</summary>
		public static void SetBuildScenes(params string[] names)
		{
			Engine.buildScenes = new List<string>(names);
			if (!Engine.sceneLoadedOnce && names.Length > 0) Engine.ActiveScene.name = names[0];
		}

		/// <summary>What Resources.Load(path) gives; a GameObject (or a component's GameObject) becomes an asset.</summary>
		public static void RegisterResource(string path, Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component c ? c.gameObject : null);
			if (go != null) MakeAsset(go);
			Resources.Add(path, obj);
		}

		/// <summary>Makes a GameObject a prefab-like asset: out of every scene, no messages, not found by Find.</summary>
		public static void MakeAsset(GameObject go)
		{
			if (go.transform.parent != null) go.transform.SetParent(null, true);
			if (go.sceneData == null) return;
			go.sceneData.roots.Remove(go);
			Engine.MakeAssetTree(go);
		}

		/// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
		public static void SendApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }
		/// <summary>Sends OnApplicationQuit() to every active script.</summary>
		public static void SendApplicationQuit() { SendToAll("OnApplicationQuit", null); }

		static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed && mb.go.IsLive && mb.go.activeInHierarchy) Engine.SendTo(mb, message, value);
		}
	}
}
