// Stand-in for the Unity engine's JsonUtility: handed on to Newtonsoft.Json over the fields the engine
// serializes (public or [SerializeField]; properties ignored).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> list = new List<JsonProperty>();
                foreach (FieldInfo f in Loop.FieldsOf(type, false))
                {
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    list.Add(p);
                }
                return list;
            }
        }

        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_settings);
        /// <summary>
        /// Malformed JSON throws Newtonsoft's exceptions here. Unity's JsonUtility throws an
        /// ArgumentException instead.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_settings);
    }
}
