// Stand-in for Camera Filter Pack (camera image effects): components that keep their settings and print each change; nothing is drawn.
using System.Globalization;
using UnityEngine;

public class CameraFilterPack_VHS_Tracking : MonoBehaviour
{
    private float tracking;

    public float Tracking
    {
        get { return tracking; }
        set
        {
            if (value != tracking)
            {
                System.Console.WriteLine("[CameraFilter] " + this.Owner() + " VHS tracking = " + value.ToString("0.###", CultureInfo.InvariantCulture));
            }
            tracking = value;
        }
    }
}

public class CameraFilterPack_TV_ARCADE_2 : MonoBehaviour
{
}

public class CameraFilterPack_TV_Artefact : MonoBehaviour
{
    private float fade;

    public float Fade
    {
        get { return fade; }
        set
        {
            if (value != fade)
            {
                System.Console.WriteLine("[CameraFilter] " + this.Owner() + " artefact fade = " + value.ToString("0.###", CultureInfo.InvariantCulture));
            }
            fade = value;
        }
    }
}

static class CameraFilterNames
{
    // The camera's parent and own name, e.g. "PortableMonitor ScreenCamera".
    public static string Owner(this Component filter)
    {
        Transform parent = filter.transform.parent;
        return (parent == null ? "" : parent.name + " ") + filter.name;
    }
}
