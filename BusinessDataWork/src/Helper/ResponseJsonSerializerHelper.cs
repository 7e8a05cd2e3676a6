using Newtonsoft.Json.Linq;

namespace BusinessDataWork.Helper
{
    public static class ResponseJsonSerializerHelper
    {
        /// <summary>
        /// The "result" of the service envelope {"statusCode":..,"result":..} as T.
        /// </summary>
        public static T FromResponseJson<T>(string json)
        {
            return JObject.Parse(json)["result"].ToObject<T>();
        }
    }
}
