// Renders a camera into a render texture of a chosen resolution scale (an output camera and blitter put it on the screen); the scale is also what touch positions are multiplied by.
using UnityEngine;

/// <summary>
/// Each enabled instance owns one render texture and one output GameObject; OnEnable creates both
/// and OnDisable releases both, so the two calls must stay paired.
/// </summary>
public class DirectRenderCameraToRenderTexConvertor : MonoBehaviour
{
    public static float resolutionScaleTouse = 1f;
    public static bool useGetTemporaryRTs = false;
    public static bool tryDirectDrawing = false;

    /// <summary>
    /// Only DecideRenderScale sets this, so every reader sees the same clamped and capped value.
    /// </summary>
    public static float CurrentScaleInUse { get; private set; } = 1f;
    public static float CurrentScaleInUseForMapView { get; private set; } = 1f;

    public Camera outputCamera;
    public GameObject stuffParent;

    bool _rtIsTemporary;

    public Camera cam { get; private set; }
    public RenderTexture rt { get; private set; }

    public static void StaticInit()
    {
        DecideRenderScale();
    }

    /// <summary>
    /// Clamps the requested scale to the range 0.1 to 1, lowers it to the adaptive manager's scale
    /// when that is in use, then forces 1 for direct drawing. Example: a request of 0.7 with an
    /// adaptive scale of 0.6 gives 0.6, and a request of 0.05 alone gives 0.1.
    /// </summary>
    public static void DecideRenderScale()
    {
        float scale = Mathf.Clamp(resolutionScaleTouse, 0.1f, 1f);
        if (MendelAdaptiveRenderResolutionManager.inUse)
            scale = Mathf.Min(scale, MendelAdaptiveRenderResolutionManager.CurrentScale);
        // drawing directly to the screen renders at full size
        if (tryDirectDrawing)
            scale = 1f;
        CurrentScaleInUse = scale;
        CurrentScaleInUseForMapView = scale;
    }

    void OnEnable()
    {
        cam = GetComponent<Camera>();
        // The scale is recomputed here so that a texture made after a scale change gets the new
        // size.
        DecideRenderScale();
        if (cam == null || tryDirectDrawing)
            return;

        // Example: a 1920x1080 screen at scale 0.5 gives 960x540. Max(1, ...) keeps a tiny scale
        // from asking for a texture of zero size.
        int width = Mathf.Max(1, Mathf.RoundToInt(Screen.width * CurrentScaleInUse));
        int height = Mathf.Max(1, Mathf.RoundToInt(Screen.height * CurrentScaleInUse));
        // The choice is kept per instance so OnDisable frees the texture the same way it was made,
        // even if the static flag changes in the meantime.
        _rtIsTemporary = useGetTemporaryRTs;
        rt = _rtIsTemporary ? RenderTexture.GetTemporary(width, height, 24) : new RenderTexture(width, height, 24);
        cam.targetTexture = rt;

        stuffParent = new GameObject(name + "_DRTC_output");
        outputCamera = stuffParent.AddComponent<Camera>();
        // A culling mask of 0 makes the output camera draw no scene objects. It only supplies a
        // camera at the source camera's depth.
        outputCamera.cullingMask = 0;
        outputCamera.depth = cam.depth;
        stuffParent.AddComponent<DirectRendRTBlitter>().drctrtc = this;
    }

    void OnDisable()
    {
        // The target is cleared only if the camera still points at this texture, so a target set
        // elsewhere is left alone.
        if (cam != null && cam.targetTexture == rt)
            cam.targetTexture = null;
        if (rt != null)
        {
            if (_rtIsTemporary)
                RenderTexture.ReleaseTemporary(rt);
            else
                Destroy(rt);
            rt = null;
        }
        if (stuffParent != null)
            Destroy(stuffParent);
        stuffParent = null;
        outputCamera = null;
    }
}
