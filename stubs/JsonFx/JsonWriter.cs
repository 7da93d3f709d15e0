// Replacement for the JsonFx library, which no registry serves: Serialize hands on to System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Writes the object's public fields and properties as JSON, in the order they are declared.
        /// </summary>
        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), s_Options);
        }
    }
}
