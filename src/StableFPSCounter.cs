// The FPS meter (prefab fpsGraphCanvas): frames per second over half-second windows of real time, written to its Text.
using UnityEngine;
using UnityEngine.UI;

public class StableFPSCounter : MonoBehaviour
{
    public static StableFPSCounter instance { get; private set; }

    public Text FpsText;
    public float SampleSeconds = 0.5f;

    float _time;
    int _frames;

    public float FPS { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    void Update()
    {
        _time += Time.unscaledDeltaTime;
        _frames++;
        if (_time < SampleSeconds)
            return;

        FPS = _frames / _time;
        _time = 0f;
        _frames = 0;
        if (FpsText != null)
            FpsText.text = "FPS " + FPS.ToString("0.0");
    }
}
