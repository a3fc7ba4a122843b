// Engine stand-in for Resources: assets from the Resources folder next to the program.
// <path>.json holds a ScriptableObject {"type": ..., "fields": {...}}; a GameObject value in it is a prefab
// description {"name": ..., "components": [{"type": ..., "fields": {...}}]}. <path>.png gives a blank texture of
// the image's size.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>Loaded once and kept; null when nothing of that type is at the path.</summary>
		static Object Load(string path, Type type)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				asset = Read(path);
				if (asset != null)
					loaded[path] = asset;
			}
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".json"))
			{
				JsonElement root = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement;
				ScriptableObject so = (ScriptableObject)Activator.CreateInstance(FindType(root.GetProperty("type").GetString()), true);
				so.name = Path.GetFileName(path);
				if (root.TryGetProperty("fields", out JsonElement fields))
					SetFields(so, fields);
				return so;
			}
			if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				bool sized = png.Length >= 24;
				Texture2D texture = new Texture2D(sized ? BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)) : 1,
					sized ? BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) : 1);
				texture.name = Path.GetFileName(path);
				return texture;
			}
			// Only .json and .png are read here. An asset of any other kind, such as audio or
			// text, gives null, where Unity would load it.
			return null;
		}

		/// <summary>A prefab asset: it never wakes, Instantiate makes it a scene object.</summary>
		static GameObject Prefab(JsonElement description)
		{
			GameObject go = EngineHost.NewPrefab(description.GetProperty("name").GetString());
			if (description.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonElement c in components.EnumerateArray())
				{
					Type type = FindType(c.GetProperty("type").GetString());
					Component component = go.GetComponent(type) ?? go.AddComponent(type);
					if (c.TryGetProperty("fields", out JsonElement fields))
						SetFields(component, fields);
				}
			}
			return go;
		}

		static void SetFields(object target, JsonElement fields)
		{
			foreach (JsonProperty p in fields.EnumerateObject())
				SetMember(target, p.Name, p.Value);
		}

		static void SetMember(object target, string name, JsonElement value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Members);
				if (field != null)
				{
					field.SetValue(target, FromJson(value, field.FieldType));
					return;
				}
				PropertyInfo property = t.GetProperty(name, Members);
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, FromJson(value, property.PropertyType));
					return;
				}
			}
			// An unknown field name throws here, while Unity's deserializer skips data for fields
			// the class lacks.
			throw new InvalidDataException(target.GetType().Name + " has no field " + name);
		}

		static object FromJson(JsonElement value, Type type)
		{
			if (type == typeof(GameObject))
				return value.ValueKind == JsonValueKind.Null ? null : Prefab(value);
			if (type == typeof(Material))
				return new Material(Shader.Find(value.GetString()));
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), value.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in value.EnumerateArray())
					array.SetValue(FromJson(item, type.GetElementType()), i++);
				return array;
			}
			return JsonSerializer.Deserialize(value.GetRawText(), type, options);
		}

		/// <summary>An engine or game type by its simple (or full) name.</summary>
		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = Array.FindAll(e.Types, t => t != null);
				}
				foreach (Type t in types)
				{
					if (typeof(Object).IsAssignableFrom(t) && (t.Name == name || t.FullName == name))
						return t;
				}
			}
			throw new InvalidDataException("No type " + name);
		}
	}
}
