// Stands in for LitJson's JsonMapper, handing on to Newtonsoft.Json (public fields and properties by their exact names)
using Newtonsoft.Json;

namespace LitJson
{
    public class JsonMapper
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, ObjectCreationHandling = ObjectCreationHandling.Replace };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Settings);

        public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
    }
}
