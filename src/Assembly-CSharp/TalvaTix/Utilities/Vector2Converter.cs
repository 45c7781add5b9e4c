// Json.NET converter that writes a Vector2 as {x, y} (its computed properties would loop) and reads it back.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TalvaTix.Utilities
{
    public class Vector2Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact Vector2 type, so a Vector3 or Vector4 is not handled here.
            return objectType == typeof(Vector2);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Vector2 v = (Vector2)value;
            // Only x and y are written; ReadJson reads them back by name, so their order does not
            // matter.
            writer.WriteStartObject();
            writer.WritePropertyName("x");
            writer.WriteValue(v.x);
            writer.WritePropertyName("y");
            writer.WriteValue(v.y);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loading a JObject consumes the whole object from the reader; a missing x or y reads
            // as 0.
            JObject obj = JObject.Load(reader);
            Vector2 v = new Vector2();
            v.x = obj.Value<float>("x");
            v.y = obj.Value<float>("y");
            return v;
        }
    }
}
