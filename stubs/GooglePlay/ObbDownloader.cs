// Stand-in for the Google Play OBB Downloader plug-in: this player has no Android expansion storage, so no downloader is available.
public interface IGooglePlayObbDownloader
{
    string PublicKey { get; set; }
    string GetExpansionFilePath();
    string GetMainOBBPath();
    string GetPatchOBBPath();
    void FetchOBB();
}

public class GooglePlayObbDownloader : IGooglePlayObbDownloader
{
    public string PublicKey { get; set; }

    public static string GetOBBPackagePath(string expansionFilePath, string prefix, bool isPatch)
    {
        return expansionFilePath == null ? null : expansionFilePath + "/" + prefix + "." + (isPatch ? "patch" : "main") + ".obb";
    }

    public string GetExpansionFilePath()
    {
        return null;
    }

    public string GetMainOBBPath()
    {
        return null;
    }

    public string GetPatchOBBPath()
    {
        return null;
    }

    public void FetchOBB()
    {
    }
}

public static class GooglePlayObbDownloadManager
{
    /// <summary>
    /// Fixed false here; the plug-in answers true on Android and would then hand out a downloader.
    /// </summary>
    public static bool IsDownloaderAvailable()
    {
        return false;
    }

    public static IGooglePlayObbDownloader GetGooglePlayObbDownloader()
    {
        return IsDownloaderAvailable() ? new GooglePlayObbDownloader() : null;
    }
}
