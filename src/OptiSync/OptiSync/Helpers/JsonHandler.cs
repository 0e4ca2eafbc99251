/*
 * Thin wrapper over Newtonsoft.Json with default settings, used both for the outer request
 * envelope and for the entity JSON nested inside it.
 */
using Newtonsoft.Json;

namespace OptiSync.Helpers
{
    public static class JsonHandler
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
