// Json.NET converter that writes a Vector3 as {x, y, z} (its computed properties would loop) and reads it back.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TalvaTix.Utilities
{
    public class Vector3Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact Vector3 type, so Vector2 and Quaternion need their own
            // converters.
            return objectType == typeof(Vector3);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Vector3 v = (Vector3)value;
            // The three components go out as plain numbers in x, y, z order; ReadJson finds them
            // by name, so the order is not required.
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WritePropertyName("z");
            writer.WriteValue(v.z);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole object is loaded before reading, so extra keys are ignored and a missing
            // component reads as 0.
            JObject obj = JObject.Load(reader);
            Vector3 v = new Vector3();
            v.x = obj.Value<float>("x");
            v.y = obj.Value<float>("y");
            v.z = obj.Value<float>("z");
            return v;
        }
    }
}
