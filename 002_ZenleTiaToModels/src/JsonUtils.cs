using Newtonsoft.Json;

namespace ZenleTia.To
{
    /// <summary>
    /// JSON reading and writing shared by the app and its server, on Newtonsoft.Json's defaults.
    /// </summary>
    public static class JsonUtils
    {
        public static T DefaultJsonDeserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T FromJson<T>(this string json)
        {
            return DefaultJsonDeserialize<T>(json);
        }
    }
}
