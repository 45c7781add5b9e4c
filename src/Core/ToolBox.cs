// The int-keyed registry of tools (game-wide services) that MendelTools wraps.
using System.Collections.Generic;

public static class ToolBox
{
    private static readonly Dictionary<int, object> tools = new Dictionary<int, object>();

    public static void RegisterTool(int key, object tool)
    {
        tools[key] = tool;
    }

    public static bool ContainsTool(int key)
    {
        object tool;
        if (!tools.TryGetValue(key, out tool))
            return false;
        //a destroyed tool (its scene was unloaded) counts as missing
        UnityEngine.Object unityObject = tool as UnityEngine.Object;
        return !(tool is UnityEngine.Object) || unityObject != null;
    }

    public static object GetTool(int key)
    {
        object tool;
        tools.TryGetValue(key, out tool);
        return tool;
    }

    public static void ClearTools()
    {
        tools.Clear();
    }
}
