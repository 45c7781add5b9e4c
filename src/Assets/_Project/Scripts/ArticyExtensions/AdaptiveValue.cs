/*
 * Stores one value from a small fixed set of types in a serializable object. It keeps a separate
 * field per type, and TypeIndex chooses which field is live. SetType writes the index,
 * AdaptiveType reads it back as the enum, and Value boxes whichever field that enum selects. The
 * static helpers map between System.Type and the enum in both directions, and fall back to bool
 * for anything unsupported.
 */
using UnityEngine;

namespace TalvaTix
{
    [System.Serializable]
    public class AdaptiveValue
    {
        /// <summary>
        /// Enum value kept as a plain int with no range check; an index outside the enum still
        /// casts in AdaptiveType and falls to the bool default in Value.
        /// </summary>
        public int TypeIndex;

        //all one can need at most
        public bool boolValue;
        /// <summary>
        /// Only the field matching TypeIndex is returned by Value; the others keep whatever they
        /// hold, so changing the type never clears data.
        /// </summary>
        public int intValue = -1;
        public float floatValue = -1f;
        public string strValue = string.Empty;
        public Vector3 vec3Value = Vector3.zero;
        public Vector2 vec2Value = Vector3.zero;

        public void SetType(AdaptiveValueType newType)
        {
            TypeIndex = (int)newType;
        }

        /// <summary>
        /// Matches exact types only; unsupported types such as double map to Bool, so
        /// GetType(GetAdaptiveType(typeof(double))) yields typeof(bool) and the round trip is lost.
        /// </summary>
        public static AdaptiveValueType GetAdaptiveType(System.Type targetType)
        {
            if(targetType == typeof(bool))
            {
                return AdaptiveValueType.Bool;
            }


            if (targetType == typeof(int))
            {
                return AdaptiveValueType.Integer;
            }


            if (targetType == typeof(float))
            {
                return AdaptiveValueType.Float;
            }


            if (targetType == typeof(string))
            {
                return AdaptiveValueType.String;
            }


            if (targetType == typeof(Vector2))
            {
                return AdaptiveValueType.Vector2;
            }


            if (targetType == typeof(Vector3))
            {
                return AdaptiveValueType.Vector3;
            }

            return AdaptiveValueType.Bool;
        }

        public static System.Type GetType(AdaptiveValueType type)
        {
            switch (type)
            {
                case AdaptiveValueType.Bool:
                    return typeof(bool);
                case AdaptiveValueType.Integer:
                    return typeof(int);
                case AdaptiveValueType.Float:
                    return typeof(float);
                case AdaptiveValueType.String:
                    return typeof(string);
                case AdaptiveValueType.Vector3:
                    return typeof(Vector3);
                case AdaptiveValueType.Vector2:
                    return typeof(Vector2);
                default:
                    return typeof(bool);
            }
        }

        /// <summary>
        /// Same mapping as the enum overload but taken from a raw index, such as a stored
        /// TypeIndex; any index outside the enum gives typeof(bool).
        /// </summary>
        public static System.Type GetType(int typeIndex)
        {
            AdaptiveValueType type = (AdaptiveValueType)typeIndex;
            switch (type)
            {
                case AdaptiveValueType.Bool:
                    return typeof(bool);
                case AdaptiveValueType.Integer:
                    return typeof(int);
                case AdaptiveValueType.Float:
                    return typeof(float);
                case AdaptiveValueType.String:
                    return typeof(string);
                case AdaptiveValueType.Vector3:
                    return typeof(Vector3);
                case AdaptiveValueType.Vector2:
                    return typeof(Vector2);
                default:
                    return typeof(bool);
            }
        }

        /// <summary>
        /// Read-only; the selected field is boxed, so a returned Vector2 or Vector3 is a copy and
        /// changing it leaves the stored field as it was.
        /// </summary>
        public object Value
        {
            get
            {
                switch (AdaptiveType)
                {
                    case AdaptiveValueType.Bool:
                        return boolValue;
                    case AdaptiveValueType.Integer:
                        return intValue;
                    case AdaptiveValueType.Float:
                        return floatValue;
                    case AdaptiveValueType.String:
                        return strValue;
                    case AdaptiveValueType.Vector3:
                        return vec3Value;
                    case AdaptiveValueType.Vector2:
                        return vec2Value;
                    default:
                        return boolValue;
                }
            }
        }

        public AdaptiveValueType AdaptiveType
        {
            get { return (AdaptiveValueType)TypeIndex; }
        }
    }
}
