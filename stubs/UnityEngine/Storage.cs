// Stand-in for Unity's engine: PlayerPrefs kept in a file, JsonUtility, and WWW's URL escaping.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>The file that keeps the prefs, so progress survives a restart.</summary>
		public static string path = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");
		static string loadedFrom;
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values()
		{
			if (loadedFrom != path)
			{
				loadedFrom = path;
				values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
			}
			return values;
		}
		static void Set(string key, object value)
		{
			Values()[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values().TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values().TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll()
		{
			Values().Clear();
			File.Delete(path);
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// With these options the serializer also writes public properties and skips private
		/// [SerializeField] fields. Unity's JsonUtility uses serializable fields only.
		/// </summary>
		static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), fields); }
		public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, fields); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
