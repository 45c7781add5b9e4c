// Stand-in for Apex.Serialization and the editor attributes of Apex.AI (Apex): plain markers.
using System;

namespace Apex.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ApexSerializationAttribute : Attribute
    {
        public object defaultValue { get; set; }
    }
}

namespace Apex.AI
{
    public class FriendlyNameAttribute : Attribute
    {
        public FriendlyNameAttribute(string name, string description = null)
        {
            this.name = name;
            this.description = description;
        }

        public string name { get; }
        public string description { get; }
    }
}
