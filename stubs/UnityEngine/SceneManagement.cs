// Stands in for UnityEngine.SceneManagement: scenes from a build list given by the host; loading takes effect at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }

		public string name { get { return data == null ? null : data.name; } }
		public int buildIndex { get { return data == null ? -1 : data.buildIndex; } }
		public bool isLoaded { get { return data != null && data.loaded; } }
		public int rootCount { get { return data == null || !data.loaded ? 0 : data.roots.FindAll(g => !g.destroyed).Count; } }
	}

	public class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene scene)
		{
			Action<Scene, LoadSceneMode> handler = sceneLoaded;
			if (handler == null) return;
			// The handler always gets LoadSceneMode.Single, unlike Unity, which passes the mode
			// the scene was loaded with.
			try { handler(scene, LoadSceneMode.Single); }
			catch (Exception e) { Engine.LogException(e); }
		}

		internal static void ClearHandlers() { sceneLoaded = null; }

		public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }

		public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildScenes.Count)
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.sceneIndex = sceneBuildIndex;
			Engine.pendingLoads.Add(op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			int index = Engine.buildScenes.IndexOf(sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return LoadSceneAsync(index);
		}
	}
}
