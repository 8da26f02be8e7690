// Stands in for UnityEngine.JsonUtility: JSON over the fields Unity serializes (public or [SerializeField],
// [Serializable] nested classes and structs, arrays and List<T>, enums as numbers).
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint, 0);
			return sb.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object obj = Serialization.Create(type);
			Fill(obj, Parse(json));
			return obj;
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			Fill(objectToOverwrite, Parse(json));
		}

		static JsonObject Parse(string json)
		{
			JsonNode node;
			try { node = JsonNode.Parse(json, null, new JsonDocumentOptions { AllowTrailingCommas = true }); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
			JsonObject obj = node as JsonObject;
			if (obj == null) throw new ArgumentException("JSON must represent an object type.");
			return obj;
		}

		// ---- writing ----

		static void WriteObject(StringBuilder sb, object obj, bool pretty, int indent)
		{
			FieldInfo[] fields = Serialization.ScriptFields(obj.GetType());
			sb.Append('{');
			for (int i = 0; i < fields.Length; i++)
			{
				if (i > 0) sb.Append(',');
				NewLine(sb, pretty, indent + 1);
				WriteString(sb, fields[i].Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, fields[i].GetValue(obj), fields[i].FieldType, pretty, indent + 1);
			}
			if (fields.Length > 0) NewLine(sb, pretty, indent);
			sb.Append('}');
		}

		static void NewLine(StringBuilder sb, bool pretty, int indent)
		{
			if (pretty) sb.Append('\n').Append(' ', indent * 4);
		}

		static void WriteValue(StringBuilder sb, object v, Type type, bool pretty, int indent)
		{
			if (type == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
			if (type == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
			if (type.IsEnum) { sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
			if (type == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (type == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (type == typeof(char)) { sb.Append((int)(char)v); return; }
			if (type.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = v as Object;
				sb.Append("{\"instanceID\":").Append(o == null ? 0 : o.GetInstanceID()).Append('}');
				return;
			}
			Type e = Serialization.ElementType(type);
			if (e != null)
			{
				IList list = (IList)v;
				sb.Append('[');
				for (int i = 0; list != null && i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					NewLine(sb, pretty, indent + 1);
					WriteValue(sb, list[i], e, pretty, indent + 1);
				}
				if (list != null && list.Count > 0) NewLine(sb, pretty, indent);
				sb.Append(']');
				return;
			}
			WriteObject(sb, v ?? Serialization.Create(type), pretty, indent);
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char ch in s)
			{
				switch (ch)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4")); else sb.Append(ch);
						break;
				}
			}
			sb.Append('"');
		}

		// ---- reading ----

		static void Fill(object target, JsonObject node)
		{
			foreach (FieldInfo f in Serialization.ScriptFields(target.GetType()))
			{
				JsonNode n;
				if (!node.TryGetPropertyValue(f.Name, out n)) continue;
				object v;
				if (Read(n, f.FieldType, f.GetValue(target), out v)) f.SetValue(target, v);
			}
		}

		static bool Read(JsonNode n, Type type, object existing, out object result)
		{
			result = existing;
			if (typeof(Object).IsAssignableFrom(type)) return false;
			if (n == null)
			{
				result = type.IsValueType ? Activator.CreateInstance(type) : null;
				return true;
			}
			JsonValueKind kind = n.GetValueKind();
			if (type == typeof(string))
			{
				if (kind != JsonValueKind.String) return false;
				result = n.GetValue<string>();
				return true;
			}
			if (type == typeof(bool))
			{
				if (kind == JsonValueKind.True || kind == JsonValueKind.False) result = kind == JsonValueKind.True;
				else if (kind == JsonValueKind.Number) result = n.GetValue<double>() != 0;
				else return false;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum)
			{
				if (kind != JsonValueKind.Number) return false;
				JsonElement el = n.GetValue<JsonElement>();
				Type t = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
				object num;
				long l;
				if (t == typeof(float)) num = (float)el.GetDouble();
				else if (t == typeof(double)) num = el.GetDouble();
				else if (el.TryGetInt64(out l)) num = Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
				else num = Convert.ChangeType(Math.Truncate(el.GetDouble()), t, CultureInfo.InvariantCulture);
				result = type.IsEnum ? Enum.ToObject(type, num) : num;
				return true;
			}
			Type e = Serialization.ElementType(type);
			if (e != null)
			{
				JsonArray arr = n as JsonArray;
				if (arr == null) return false;
				IList list = type.IsArray ? (IList)Array.CreateInstance(e, arr.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < arr.Count; i++)
				{
					object v;
					if (!Read(arr[i], e, null, out v)) v = e.IsValueType ? Activator.CreateInstance(e) : null;
					if (type.IsArray) list[i] = v; else list.Add(v);
				}
				result = list;
				return true;
			}
			JsonObject obj = n as JsonObject;
			if (obj == null || !Serialization.IsSerializableObject(type)) return false;
			object target = existing ?? Serialization.Create(type);
			Fill(target, obj);
			result = target;
			return true;
		}
	}
}
