// Stand-in for JsonUtility with Unity's rules (public and [SerializeField] fields of serializable types, arrays and
// lists; no properties, no dictionaries; no null strings, lists or classes), parsing handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Serialization.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object result = JsonConvert.DeserializeObject(json, type, s_Settings);
            Defaults(result, 0);
            return result;
        }

        static void Defaults(object obj, int depth)
        {
            if (obj == null || depth > 7 || obj is string || obj.GetType().IsPrimitive || obj.GetType().IsEnum || obj is Object) return;
            if (obj is IList)
            {
                foreach (object item in (IList)obj) Defaults(item, depth + 1);
                return;
            }
            Serialization.FillDefaults(obj);
            foreach (FieldInfo f in Serialization.SerializedFields(obj.GetType()))
            {
                if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) continue;
                object value = f.GetValue(obj);
                Defaults(value, depth + 1);
                if (f.FieldType.IsValueType) f.SetValue(obj, value);
            }
        }
    }
}
