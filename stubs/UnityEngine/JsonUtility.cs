// Stand-in for the Unity engine: JsonUtility over public fields (enums as ints, arrays, lists, nested [Serializable] classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string ToJson(object obj)
		{
			if (obj == null) return "";
			var sb = new StringBuilder();
			WriteObject(sb, obj);
			return sb.ToString();
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default(T);
			using (JsonDocument doc = JsonDocument.Parse(json)) return (T)ReadObject(doc.RootElement, Activator.CreateInstance(typeof(T), true));
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttributesData().Any(a => a.AttributeType.Name == "SerializeField"))) yield return f;
		}

		static void WriteObject(StringBuilder sb, object obj)
		{
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				object v = f.GetValue(obj);
				// A null field of a class type is left out, where Unity writes it as an object of
				// default values; null strings and lists still come out as "" and [].
				if (v == null && !IsList(f.FieldType) && f.FieldType != typeof(string) && !f.FieldType.IsValueType) continue;
				if (!first) sb.Append(',');
				first = false;
				sb.Append(JsonSerializer.Serialize(f.Name, plain)).Append(':');
				WriteValue(sb, v, f.FieldType);
			}
			sb.Append('}');
		}

		static bool IsList(Type t) { return t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

		static void WriteValue(StringBuilder sb, object v, Type t)
		{
			if (t == typeof(string)) sb.Append(JsonSerializer.Serialize((string)v ?? "", plain));
			else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
			else if (t.IsEnum) sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture));
			else if (t == typeof(float)) sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t == typeof(double)) sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
			else if (IsList(t))
			{
				sb.Append('[');
				int i = 0;
				if (v != null) foreach (object e in (IEnumerable)v) { if (i++ > 0) sb.Append(','); WriteValue(sb, e, ElementType(t)); }
				sb.Append(']');
			}
			else if (v == null) sb.Append("{}");
			else WriteObject(sb, v);
		}

		static object ReadObject(JsonElement e, object obj)
		{
			if (e.ValueKind != JsonValueKind.Object) return obj;
			foreach (FieldInfo f in Fields(obj.GetType()))
				if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(obj, ReadValue(v, f.FieldType));
			return obj;
		}

		static object ReadValue(JsonElement e, Type t)
		{
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (IsList(t))
			{
				Type et = ElementType(t);
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement x in e.EnumerateArray()) list.Add(ReadValue(x, et));
				if (!t.IsArray) return list;
				Array a = Array.CreateInstance(et, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			return ReadObject(e, Activator.CreateInstance(t, true));
		}
	}
}
