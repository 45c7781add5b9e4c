// Null checks on Unity objects that also work on a null reference (a destroyed object counts as null).
using UnityEngine;

namespace TalvaTix
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this Object target)
        {
            return target == null;
        }
    }
}
