// Inspector attributes of the studio's editor tools: a button that calls the method, and a drawn non-serialized property (metadata only at runtime).
using System;

namespace LannovanRandomUtils
{
    [AttributeUsage(AttributeTargets.Method)]
    public class InspectorButtonAttribute : Attribute
    {
        public readonly bool onlyInPlayMode;

        public InspectorButtonAttribute(bool onlyInPlayMode = false)
        {
            this.onlyInPlayMode = onlyInPlayMode;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DrawnNonSerializedAttribute : Attribute
    {
        public readonly bool editable;

        public DrawnNonSerializedAttribute(bool editable)
        {
            this.editable = editable;
        }
    }
}
