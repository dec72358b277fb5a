// Stand-in for UnityEngine's JsonUtility: public fields to and from JSON, through System.Text.Json.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}
