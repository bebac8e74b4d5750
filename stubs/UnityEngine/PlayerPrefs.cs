// Stand-in for the Unity engine: PlayerPrefs (one JSON file in the data folder), Resources and TextAsset
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_path;

		internal static void LoadFrom(string path)
		{
			s_values.Clear();
			s_path = path;
			if (path == null || !File.Exists(path)) return;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
				foreach (JsonProperty kind in doc.RootElement.EnumerateObject())
					foreach (JsonProperty p in kind.Value.EnumerateObject())
					{
						if (kind.Name == "int") s_values[p.Name] = p.Value.GetInt32();
						else if (kind.Name == "float") s_values[p.Name] = p.Value.GetSingle();
						else s_values[p.Name] = p.Value.GetString();
					}
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
		}
		/// <summary>
		/// Until LoadFrom has given a path, Save writes nothing and the values live only in memory,
		/// unlike Unity, which persists them to the platform's store.
		/// </summary>
		public static void Save()
		{
			if (s_path == null) return;
			using MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				w.WriteStartObject();
				foreach (string kind in new[] { "int", "float", "string" })
				{
					w.WriteStartObject(kind);
					foreach (KeyValuePair<string, object> p in s_values)
					{
						if (kind == "int" && p.Value is int i) w.WriteNumber(p.Key, i);
						else if (kind == "float" && p.Value is float f) w.WriteNumber(p.Key, f);
						else if (kind == "string" && p.Value is string s) w.WriteString(p.Key, s);
					}
					w.WriteEndObject();
				}
				w.WriteEndObject();
			}
			string tmp = s_path + ".tmp";
			File.WriteAllBytes(tmp, ms.ToArray());
			File.Move(tmp, s_path, true);
		}
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return s_values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() { m_bytes = new byte[0]; }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		static readonly string[] s_textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		internal static void Reset() { s_loaded.Clear(); }

		static string TextFile(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in s_textExtensions)
			{
				string f = Path.Combine(root, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}
		static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Unity returns null when no asset exists at the path. Here a path with no matching text
		/// file still yields an object in two cases: a GameObject request gets a placeholder
		/// prefab, and other non-abstract types with a parameterless constructor get a fresh
		/// instance named after the path's last part.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + ":" + path;
			if (s_loaded.TryGetValue(key, out Object cached) && !Object.IsDead(cached)) return cached;
			Object result = null;
			string file = TextFile(path);
			if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
				result = new TextAsset(LastPart(path), File.ReadAllBytes(file));
			else if (type == typeof(TextAsset))
				result = null;
			else if (type.IsAssignableFrom(typeof(GameObject)))
				result = Prefab(path);
			else if (typeof(Component).IsAssignableFrom(type))
				result = Prefab(path).GetComponent(type);
			else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				result = (Object)Activator.CreateInstance(type);
				result.name = LastPart(path);
			}
			if (result != null) s_loaded[key] = result;
			return result;
		}
		/// <summary>
		/// This completes at once and unloads nothing, so loaded assets stay in the cache, unlike
		/// Unity, which frees unreferenced assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }

		/// <summary>One prefab a path, whatever type it is asked for as (as the engine gives one asset a path).</summary>
		static GameObject Prefab(string path)
		{
			string key = "prefab:" + path;
			if (s_loaded.TryGetValue(key, out Object cached) && !Object.IsDead(cached)) return (GameObject)cached;
			GameObject go = MakePrefab(LastPart(path));
			s_loaded[key] = go;
			return go;
		}

		/// <summary>A prefab stands in as a placeholder object outside the scene, holding the components the host names for it.</summary>
		static GameObject MakePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_asset = true;
			go.m_placeholder = true;
			if (EngineHost.PrefabComponents.TryGetValue(name, out Type[] comps) && comps != null)
				foreach (Type t in comps) go.AddComponent(t);
			return go;
		}
	}
}
