// Blitters of render textures to the screen: the converter's output blitter (remembers the last texture put on screen) and a plain one for a given texture.
using UnityEngine;

public class DirectRendRTBlitter : MonoBehaviour
{
    public static DirectRendRTBlitter lastBlitterUsed;
    public static RenderTexture lastBlittedToRT;

    public DirectRenderCameraToRenderTexConvertor drctrtc;

    // stands for the end-of-frame blit of the converter's texture
    void LateUpdate()
    {
        if (drctrtc == null || drctrtc.rt == null)
            return;
        lastBlitterUsed = this;
        lastBlittedToRT = drctrtc.rt;
    }

    void OnDestroy()
    {
        if (lastBlitterUsed == this)
            lastBlitterUsed = null;
    }
}

public class RTtoScreenBlitter : MonoBehaviour
{
    public RenderTexture rt;
}
