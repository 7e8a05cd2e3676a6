/*
 * A thin wrapper that deserializes JSON text into T with Json.NET defaults.
 */
using Newtonsoft.Json;

namespace BusinessEntity.Helper
{
    public static class JsonSerializeHelper
    {
        public static T DeserializeFromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
