// Adaptive render resolution: when in use, once a second steps the render scale down while the FPS is under target and back up when there is room.
using UnityEngine;

public static class MendelAdaptiveRenderResolutionManager
{
    public static bool inUse = false;
    public static float targetFPS = 30f;
    public static float minScale = 0.5f;
    public static float scaleStep = 0.05f;

    static float _nextCheckTime;

    public static float CurrentScale { get; private set; } = 1f;

    public static void ManuallyCalledONGUI()
    {
        if (!inUse || Time.realtimeSinceStartup < _nextCheckTime)
            return;
        _nextCheckTime = Time.realtimeSinceStartup + 1f;

        float fps = StableFPSCounter.instance != null ? StableFPSCounter.instance.FPS : 1f / Mathf.Max(Time.unscaledDeltaTime, 0.0001f);
        float scale = CurrentScale;
        if (fps < targetFPS - 3f)
            scale -= scaleStep;
        else if (fps > targetFPS + 10f)
            scale += scaleStep;
        scale = Mathf.Clamp(scale, minScale, 1f);

        if (scale != CurrentScale)
        {
            CurrentScale = scale;
            DirectRenderCameraToRenderTexConvertor.DecideRenderScale();
            DrarenixRuntimeOptimizer.regenDrtcConverttorsFlag = true;
        }
    }
}
