// Stand-in for LitJson's JsonMapper (the JSON library): ToJson and ToObject<T> handed on to System.Text.Json.
// The served LitJson package throws on Dictionary<int, ...> keys, which the save and the server ranks use, so this
// stand-in uses System.Text.Json instead: public fields and properties, int-keyed dictionaries, enums as numbers.
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>The object's public fields and properties as JSON.</summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), Options);
        }

        /// <summary>A new T filled from the JSON text.</summary>
        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }
    }
}
