// Stand-in for Camera Filter Pack (camera image effects): components that keep their settings; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_VHS_Tracking : MonoBehaviour
{
    public float Tracking;
}

public class CameraFilterPack_TV_ARCADE_2 : MonoBehaviour
{
}

public class CameraFilterPack_TV_Artefact : MonoBehaviour
{
    public float Fade;
}
