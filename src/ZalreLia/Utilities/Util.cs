using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalreLia.Utilities
{
    public static class Util
    {
        // A nested array or object comes back as its JSON text, true/false as "true"/"false", a missing key as "".
        public static string GetStringFromJson(Dictionary<string, object> json, string key)
        {
            object value;
            if (!json.TryGetValue(key, out value))
            {
                return "";
            }

            return value as string ?? JsonConvert.SerializeObject(value);
        }
    }
}
