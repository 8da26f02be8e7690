// The engine stand-in's serializer rules (not part of Unity's API): which fields Unity would serialize,
// and Instantiate's deep copy that points references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> scriptFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> cloneFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(GameObject), typeof(Transform), typeof(RectTransform) };

		// A type the stand-in itself declares (an engine built-in or a plug-in): all its state is kept on copy.
		static bool BuiltIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool IsSystem(Type t)
		{
			string n = t.Assembly.GetName().Name;
			return t.Assembly == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";
		}

		internal static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		// A [Serializable] class or struct of the game or the stand-ins.
		internal static bool IsSerializableObject(Type t)
		{
			return !t.IsPrimitive && !t.IsEnum && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(Object).IsAssignableFrom(t) && !IsSystem(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static bool IsSerializableType(Type t, bool inCollection = false)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type e = ElementType(t);
			if (e != null) return !inCollection && IsSerializableType(e, true);
			return IsSerializableObject(t);
		}

		// The fields Unity serializes: public or [SerializeField], not static/const/readonly/[NonSerialized].
		internal static FieldInfo[] ScriptFields(Type type)
		{
			FieldInfo[] result;
			lock (scriptFields)
			{
				if (scriptFields.TryGetValue(type, out result)) return result;
				List<FieldInfo> list = new List<FieldInfo>();
				List<Type> chain = new List<Type>();
				for (Type t = type; t != null && t != typeof(object) && Array.IndexOf(engineBases, t) < 0; t = t.BaseType) chain.Insert(0, t);
				foreach (Type t in chain)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType))
							list.Add(f);
				result = list.ToArray();
				scriptFields[type] = result;
			}
			return result;
		}

		// What Instantiate copies: the serialized fields, and every field of the stand-ins' own types.
		static FieldInfo[] CloneFields(Type type)
		{
			FieldInfo[] result;
			if (cloneFields.TryGetValue(type, out result)) return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (BuiltIn(t) ? (f.FieldType.IsValueType || IsSerializableType(f.FieldType)) : Array.IndexOf(ScriptFields(type), f) >= 0)
						list.Add(f);
				}
			result = list.ToArray();
			cloneFields[type] = result;
			return result;
		}

		internal static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original is Component c ? c.go : null);
			if (src == null)
			{
				Object copy = (Object)Create(original.GetType());
				if (copy.id == 0) Object.Register(copy);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so) so.Enable();
				return copy;
			}
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
				if (p.Key is Component) CopyFields(p.Key, p.Value, map);
			root.name = src.name + "(Clone)";
			if (parent != null)
			{
				root.tr.parentField = parent;
				parent.children.Add(root.tr);
				root.SetScene(parent.go.sceneData);
			}
			else
			{
				root.SetScene(Engine.ActiveScene);
				Engine.ActiveScene.roots.Add(root);
			}
			// Without worldSpace and with a parent, the local values copied in CloneTree stay;
			// with no parent, the copy takes the source's world pose, as Unity's Instantiate does.
			if (worldSpace) { root.tr.position = position; root.tr.rotation = rotation; }
			else if (parent == null) { root.tr.lp = src.tr.position; root.tr.lr = src.tr.rotation; }
			root.Activate();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, (SceneData)null, src.tr.GetType());
			dst.activeSelfField = src.activeSelfField;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.tr] = dst.tr;
			dst.tr.lp = src.tr.lp; dst.tr.lr = src.tr.lr; dst.tr.ls = src.tr.ls;
			if (src.tr is RectTransform sr && dst.tr is RectTransform dr)
			{
				dr.aMin = sr.aMin; dr.aMax = sr.aMax; dr.piv = sr.piv; dr.size = sr.size;
			}
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = dst.AddComponentQuiet(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
				map[c] = copy;
			}
			foreach (Transform child in src.tr.children)
			{
				GameObject ch = CloneTree(child.go, map);
				ch.tr.parentField = dst.tr;
				dst.tr.children.Add(ch.tr);
			}
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in CloneFields(src.GetType()))
			{
				object v;
				if (Copy(f.GetValue(src), f.FieldType, map, depth, out v)) f.SetValue(dst, v);
			}
			if (!BuiltIn(src.GetType())) FillNulls(dst, depth);
		}

		// As Unity's deserializer leaves them (an asset, or a clone): no serialized string, array,
		// list or [Serializable] class of a script is null.
		internal static void FillNulls(object obj, int depth)
		{
			if (depth > 7 || BuiltIn(obj.GetType())) return;
			foreach (FieldInfo f in ScriptFields(obj.GetType()))
			{
				if (f.GetValue(obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, "");
				else if (t.IsArray && ElementType(t) != null) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (ElementType(t) != null) f.SetValue(obj, Activator.CreateInstance(t));
				else if (IsSerializableObject(t) && !t.IsValueType) { object v = Create(t); FillNulls(v, depth + 1); f.SetValue(obj, v); }
			}
		}

		static bool Copy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (value == null) return true;
			if (value is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			// Beyond depth 10 the field is left uncopied rather than recursing further, which also
			// ends loops of [Serializable] objects that refer to each other.
			if (depth > 10) return false;
			Type e = ElementType(t);
			if (e != null)
			{
				if (!IsSerializableType(e, true) && !e.IsValueType) return false;
				IList src = (IList)value;
				IList dst = t.IsArray ? (IList)Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < src.Count; i++)
				{
					object v;
					Copy(src[i], e, map, depth + 1, out v);
					if (t.IsArray) dst[i] = v; else dst.Add(v);
				}
				result = dst;
				return true;
			}
			if (IsSerializableObject(t))
			{
				object copy = t.IsValueType ? value : Create(t);
				CopyFields(value, copy, map, depth + 1);
				result = copy;
				return true;
			}
			// Any other struct is kept as the copied value; any other reference type is not set,
			// so the clone keeps whatever its constructor gave.
			return t.IsValueType;
		}
	}
}
