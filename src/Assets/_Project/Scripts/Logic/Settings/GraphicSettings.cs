/// <summary>
/// Serializable set of graphics options. CreateCopy, ApplySettings and CheckIfChanged each handle
/// the same six fields, so a field added here must be added to all three.
/// </summary>
[System.Serializable]
public class GraphicSettings
{
    public bool FullScreen = true;
    public bool VSYNC;
    public int Resolution;
    public int Quality;
    public int ShadowQuality;
    /// <summary>
    /// Defaults to 1, while the other numbers start at 0 and FullScreen at true.
    /// </summary>
    public float RenderScale = 1;

    public GraphicSettings CreateCopy()
    {
        GraphicSettings copy = new GraphicSettings();
        copy.FullScreen = FullScreen;
        copy.VSYNC = VSYNC;
        copy.Resolution = Resolution;
        copy.Quality = Quality;
        copy.ShadowQuality = ShadowQuality;
        copy.RenderScale = RenderScale;
        return copy;
    }

    public void ApplySettings(GraphicSettings from)
    {
        // Overwrites this instance in place, field by field; from must not be null.
        FullScreen = from.FullScreen;
        VSYNC = from.VSYNC;
        Resolution = from.Resolution;
        Quality = from.Quality;
        ShadowQuality = from.ShadowQuality;
        RenderScale = from.RenderScale;
    }

    public bool CheckIfChanged(GraphicSettings compareTo)
    {
        bool changed = false;
        changed |= Resolution != compareTo.Resolution;
        changed |= Quality != compareTo.Quality;
        changed |= ShadowQuality != compareTo.ShadowQuality;
        changed |= FullScreen != compareTo.FullScreen;
        changed |= VSYNC != compareTo.VSYNC;
        // RenderScale uses exact float equality, so 1.0 against 0.9999 counts as changed.
        changed |= RenderScale != compareTo.RenderScale;
        return changed;
    }
}
