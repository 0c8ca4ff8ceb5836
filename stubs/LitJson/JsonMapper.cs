// Stand-in for LitJson: JsonMapper.ToJson writes an object's public fields as JSON, handing the
// work on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
    }
}
