// Replacement for JsonFx: the reader and writer that HighScores calls, handed on to System.Text.Json
// with public fields included.
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public T Read<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, JsonFx.Serialization.Settings.options);
		}
	}

	public class JsonWriter
	{
		public string Write(object value)
		{
			return JsonSerializer.Serialize(value, value.GetType(), JsonFx.Serialization.Settings.options);
		}
	}
}

namespace JsonFx.Serialization
{
	internal static class Settings
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	}
}

namespace JsonFx.Model
{
	// HighScores.cs imports this namespace; none of it is called.
	internal static class Unused
	{
	}
}
