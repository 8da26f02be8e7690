// The inside of the engine stand-in (not part of Unity's API): object lists, scenes, messages and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		static int nextHandle;
		internal readonly int handle = ++nextHandle;
		internal string name;
		internal int buildIndex;
		internal bool loaded = true;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal SceneData(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
	}

	internal static class Engine
	{
		internal static List<Object> objects = new List<Object>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<InvokeTimer> invokes = new List<InvokeTimer>();
		internal static List<string> buildScenes = new List<string>();
		internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		internal static bool sceneLoadedOnce;
		internal static SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad", -1);
		static SceneData active;
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> plainCache = new Dictionary<(Type, string), MethodInfo>();

		internal static SceneData ActiveScene
		{
			get
			{
				if (active == null) active = new SceneData(buildScenes.Count > 0 ? buildScenes[0] : "SampleScene", 0);
				return active;
			}
			set { active = value; }
		}

		/// <summary>
		/// Only the active scene and the DontDestroyOnLoad scene are listed, so lookups built on
		/// this never see a second scene loaded beside the active one, as Unity's additive loading
		/// allows.
		/// </summary>
		internal static IEnumerable<SceneData> LoadedScenes()
		{
			yield return ActiveScene;
			yield return DontDestroyScene;
		}

		// Every live GameObject, roots first and each tree in order.
		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (SceneData s in LoadedScenes())
				foreach (GameObject root in s.roots) AddTree(all, root);
			return all;
		}
		static void AddTree(List<GameObject> all, GameObject go)
		{
			if (go.destroyed) return;
			all.Add(go);
			foreach (Transform c in go.tr.children) AddTree(all, c.go);
		}

		internal static bool IsFindable(Object o)
		{
			if (o.destroyed) return false;
			GameObject go = o as GameObject ?? (o is Component c ? c.go : null);
			return go != null && go.IsLive && go.activeInHierarchy;
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (!go.IsLive) return;
			bool now = go.activeInHierarchy;
			if (!wasActive && now) go.Activate();
			else if (wasActive && !now) go.Deactivate();
		}

		// Takes a tree out of its scene: it becomes an asset that gets no more messages.
		internal static void MakeAssetTree(GameObject go)
		{
			go.Deactivate();
			go.SetScene(null);
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) StopAll(mb);
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		// Calls a parameterless message such as Awake or Update, if the script has it.
		internal static bool Call(Object mb, string name)
		{
			(Type, string) key = (mb.GetType(), name);
			MethodInfo plain;
			if (!plainCache.TryGetValue(key, out plain))
			{
				plain = Array.Find(Methods(key.Item1, name), m => m.GetParameters().Length == 0);
				plainCache[key] = plain;
			}
			if (plain == null) return false;
			Invoke(mb, plain, null);
			return true;
		}

		// SendMessage: a method taking the value, else one taking nothing.
		internal static bool SendTo(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{ Invoke(mb, m, new object[] { value }); return true; }
			}
			foreach (MethodInfo m in ms)
				if (m.GetParameters().Length == 0) { Invoke(mb, m, null); return true; }
			return false;
		}

		static void Invoke(Object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.destroyed) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e) { EngineHost.Write("Exception", e); }

		// ---- destruction ----

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				DestroyTree(go);
				Transform p = go.tr.parentField;
				if (p != null) p.children.Remove(go.tr);
				else if (go.sceneData != null) go.sceneData.roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					mb.Disable();
					if (mb.awakened) Call(mb, "OnDestroy");
					StopAll(mb);
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else
			{
				if (obj is ScriptableObject) { Call(obj, "OnDisable"); Call(obj, "OnDestroy"); }
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) mb.Disable();
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awakened) Call(mb, "OnDestroy");
			foreach (Transform child in go.tr.children.ToArray()) DestroyTree(child.go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) StopAll(mb);
			}
			foreach (Transform child in go.tr.children) MarkDestroyed(child.go);
		}

		internal static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
			foreach (InvokeTimer t in invokes) if (t.owner == mb) t.cancelled = true;
		}

		internal static void ProcessDestroys()
		{
			bool any = true;
			while (any)
			{
				any = false;
				List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
				if (due.Count == 0) break;
				pendingDestroys.RemoveAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<Object, float> p in due) { DestroyNow(p.Key); any = true; }
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(t => t.cancelled);
		}

		// ---- scenes ----

		internal static void ProcessSceneLoads()
		{
			while (pendingLoads.Count > 0)
			{
				AsyncOperation op = pendingLoads[0];
				if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
				pendingLoads.RemoveAt(0);
				sceneLoadedOnce = true;
				SceneData old = ActiveScene;
				for (int pass = 0; pass < 10 && old.roots.Count > 0; pass++)
					foreach (GameObject root in old.roots.ToArray()) DestroyNow(root);
				old.loaded = false;
				active = new SceneData(buildScenes[op.sceneIndex], op.sceneIndex);
				op.progress = 1f;
				op.isDone = true;
				SceneManager.RaiseSceneLoaded(new Scene(active));
			}
		}

		internal static void Reset()
		{
			foreach (Object o in objects) o.destroyed = true;
			objects = new List<Object>();
			behaviours = new List<MonoBehaviour>();
			pendingDestroys = new List<KeyValuePair<Object, float>>();
			coroutines = new List<Coroutine>();
			invokes = new List<InvokeTimer>();
			buildScenes = new List<string>();
			pendingLoads = new List<AsyncOperation>();
			DontDestroyScene = new SceneData("DontDestroyOnLoad", -1);
			active = null;
			sceneLoadedOnce = false;
		}
	}
}
