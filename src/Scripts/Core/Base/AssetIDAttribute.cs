// The type ids that mark the values of AdaptiveValueType (ActorMountingController.cs), by the type of the articy variable they hold.
using System;

namespace TalvaTix.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AssetIDAttribute : Attribute
    {
        public AssetIDAttribute(string aID)
        {
        }
    }

    public static class AssetIDAccessors
    {
        public const string BoolTypeID = "bool";
        public const string IntTypeID = "int";
        public const string FloatTypeID = "float";
        public const string StringTypeID = "string";
        public const string Vector3TypeID = "Vector3";
        public const string Vector2TypeID = "Vector2";
    }
}
