using Newtonsoft.Json;

namespace EvneRex
{
    public static class JsonHelper
    {
        public static string SerializeObject<T>(this T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        // Empty or broken JSON gives null: the callers check for it.
        public static T DeserializeObject<T>(string json)
        {
            try
            {
                return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }
}
