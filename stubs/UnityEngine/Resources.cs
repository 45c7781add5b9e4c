// Stand-in for UnityEngine.Resources, ScriptableObject and JsonUtility (Unity engine): assets from JSON files and registered prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out Object asset) || !asset)
            {
                asset = LoadAsset(path, systemTypeInstance);
                if (asset != null)
                {
                    cache[path] = asset;
                }
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// The request finishes before it is returned and the asset is loaded synchronously, unlike
        /// Unity, which loads asynchronously and may complete over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest { loaded = Load(path, type) };
            request.Finish();
            return request;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        /// <summary>
        /// The operation finishes at once and nothing is unloaded, because the cache keeps every
        /// loaded asset, unlike Unity, which frees assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        internal static void Clear()
        {
            cache.Clear();
        }

        static Object LoadAsset(string path, Type type)
        {
            if (Engine.prefabBuilders.TryGetValue(path, out Func<GameObject> build))
            {
                bool wasAsset = Engine.buildingAsset;
                Engine.buildingAsset = true;
                Engine.holdMessages++;
                try
                {
                    GameObject prefab = build();
                    prefab.name = Path.GetFileName(path);
                    return prefab;
                }
                finally
                {
                    Engine.holdMessages--;
                    Engine.buildingAsset = wasAsset;
                }
            }
            string file = Path.Combine(Engine.ResourcesFolder, path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string assetName = Path.GetFileName(path);
            Type assetType = typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract ? type : FindAssetType(assetName);
            ScriptableObject asset = ScriptableObject.CreateInstance(assetType);
            asset.name = assetName;
            cache[path] = asset;
            JsonConvert.PopulateObject(File.ReadAllText(file), asset, Json.Settings());
            (asset as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return asset;
        }

        static Type FindAssetType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t))
                    {
                        return t;
                    }
                }
            }
            return typeof(ScriptableObject);
        }
    }

    // Unity's serialization rules for Newtonsoft: public fields and [SerializeField] private fields, no properties.
    internal static class Json
    {
        internal static List<MemberInfo> Fields(Type objectType)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                    {
                        members.Add(f);
                    }
                }
            }
            return members;
        }

        sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        // A reference to another asset: its Resources path when read, its instance id when written.
        sealed class AssetReferenceConverter : JsonConverter
        {
            public object root;

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String)
                {
                    return Resources.Load((string)reader.Value, objectType);
                }
                JToken.Load(reader);
                return null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                JObject o = new JObject();
                if (value == root)
                {
                    foreach (MemberInfo m in Fields(value.GetType()))
                    {
                        object fieldValue = ((FieldInfo)m).GetValue(value);
                        o[m.Name] = fieldValue == null ? JValue.CreateNull() : JToken.FromObject(fieldValue, serializer);
                    }
                }
                else
                {
                    o["instanceID"] = value is Object obj && obj ? obj.GetInstanceID() : 0;
                }
                o.WriteTo(writer);
            }
        }

        static readonly FieldsResolver resolver = new FieldsResolver();

        internal static JsonSerializerSettings Settings(object root = null)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = resolver,
                Converters = { new AssetReferenceConverter { root = root } },
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Json.Settings(obj));
        }

        /// <summary>
        /// Unity's JsonUtility.FromJson rejects types derived from UnityEngine.Object such as
        /// ScriptableObject, while this stub deserializes them through Newtonsoft like any other
        /// type.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, Json.Settings());
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Json.Settings());
        }
    }
}
