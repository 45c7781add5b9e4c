// Json.NET converter that writes a Quaternion as {x, y, z, w} (its computed properties would loop) and reads it back.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TalvaTix.Utilities
{
    public class QuaternionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact Quaternion type; every other type keeps Json.NET's default
            // handling.
            return objectType == typeof(Quaternion);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Quaternion v = (Quaternion)value;
            // Components are written one by one as plain numbers; ReadJson looks them up by name,
            // so their order here does not matter.
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WritePropertyName("z");
            writer.WriteValue(v.z);
            writer.WritePropertyName("w");
            writer.WriteValue(v.w);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject obj = JObject.Load(reader);
            // A key missing from the JSON reads as 0, and the default Quaternion is all zeros, not
            // identity, so an object without w comes back with w = 0.
            Quaternion v = new Quaternion();
            v.x = obj.Value<float>("x");
            v.y = obj.Value<float>("y");
            v.z = obj.Value<float>("z");
            v.w = obj.Value<float>("w");
            return v;
        }
    }
}
