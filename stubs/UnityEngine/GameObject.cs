// Stands in for UnityEngine.GameObject: a node of the scene holding a Transform and components.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal SceneData sceneData;
		internal bool activeSelfField = true;
		string tagField = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Engine.ActiveScene, typeof(Transform)) { }
		public GameObject(string name, params Type[] components) : this(name, Engine.ActiveScene, typeof(Transform))
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, SceneData scene, Type transformType)
		{
			this.name = name;
			tr = (Transform)Activator.CreateInstance(transformType, true);
			tr.go = this;
			this.components.Add(tr);
			sceneData = scene;
			if (scene != null) scene.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is kept as the tag here and CompareTag just compares strings, unlike Unity,
		/// which reports an error for a tag that is not defined in the Tag Manager.
		/// </summary>
		public string tag { get { return tagField; } set { tagField = value; } }
		/// <summary>
		/// Any int is kept as the layer in this stub, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (tr.parentField == null || tr.parentField.go.activeInHierarchy); }
		}
		public Scene scene { get { return new Scene(sceneData); } }

		internal bool IsLive { get { return sceneData != null && !destroyed; } }

		internal void SetScene(SceneData s)
		{
			sceneData = s;
			foreach (Transform c in tr.children) c.go.SetScene(s);
		}

		public bool CompareTag(string tag) { return tagField == tag; }

		public void SetActive(bool value)
		{
			if (activeSelfField == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			Engine.ActivationChanged(this, was);
		}

		// Awake/OnEnable for every script of this object and its active children (parents first).
		internal void Activate()
		{
			if (!IsLive || !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) mb.BecameActive();
				if (!activeInHierarchy) return;
			}
			foreach (Transform child in tr.children.ToArray())
				if (child.go.activeSelfField) child.go.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) mb.BecameInactive();
			foreach (Transform child in tr.children.ToArray())
				if (child.go.activeSelfField) child.go.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (destroyed) return null;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (!componentType.IsInstanceOfType(tr)) tr.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
				return tr;
			}
			Component comp = AddComponentQuiet(componentType);
			if (!IsLive) Serialization.FillNulls(comp, 0);
			if (comp is MonoBehaviour mb && IsLive && activeInHierarchy) mb.BecameActive();
			return comp;
		}

		internal Component AddComponentQuiet(Type componentType)
		{
			Component comp = (Component)Activator.CreateInstance(componentType, true);
			comp.go = this;
			components.Add(comp);
			return comp;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in tr.children)
			{
				found = child.go.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) list.Add(t);
			foreach (Transform child in tr.children) child.go.CollectInChildren(list, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parentField)
			{
				if (!t.go.activeInHierarchy) continue;
				T found = t.go.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = Broadcast(methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = tr; t != null; t = t.parentField) any |= t.go.Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object value)
		{
			bool any = Deliver(methodName, value);
			foreach (Transform child in tr.children.ToArray()) any |= child.go.Broadcast(methodName, value);
			return any;
		}
		bool Deliver(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= Engine.SendTo(mb, methodName, value);
			return any;
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (rootOnly && go.tr.parentField != null)) continue;
				if (parts.Length == 1) return go;
				Transform t = go.tr.Find(rest);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined finds nothing and gives null in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.tagField == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}
}
