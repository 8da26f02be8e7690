// Stands in for UnityEngine.Object: the base of every engine object (name, id, destroyed-is-null, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id;
		internal bool destroyed;
		string nameField = "";

		public Object() { Register(this); }

		internal static void Register(Object o)
		{
			// Ids here count up from 1 in order of creation for every object, unlike Unity, where
			// objects made at run time get negative ids.
			o.id = ++nextId;
			Engine.objects.Add(o);
		}

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : nameField; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else nameField = value; }
		}

		public int GetInstanceID() { return id; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !(exists == null); }

		public static Object Instantiate(Object original) { return Serialization.Instantiate(original, null, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Transform parent) { return Serialization.Instantiate(original, parent, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Serialization.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Serialization.Instantiate(original, parent, true, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component c ? c.go : null);
			if (go == null || go.sceneData == null) return;
			if (go.tr.parentField != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.sceneData.roots.Remove(go);
			go.SetScene(Engine.DontDestroyScene);
			Engine.DontDestroyScene.roots.Add(go);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.objects)
				if (type.IsInstanceOfType(o) && Engine.IsFindable(o)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Engine.objects)
				if (o is T t && Engine.IsFindable(o)) found.Add(t);
			return found.ToArray();
		}
	}
}
