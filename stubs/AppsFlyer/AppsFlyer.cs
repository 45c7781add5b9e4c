// Stand-in for AppsFlyer (AppsFlyer Unity SDK): keeps the keys it is given; nothing is tracked.
public static class AppsFlyer
{
    public static string AppsFlyerKey { get; private set; }
    public static string AppID { get; private set; }
    public static string CallbackObject { get; private set; }

    public static void setAppsFlyerKey(string key)
    {
        AppsFlyerKey = key;
    }

    public static void setAppID(string appID)
    {
        AppID = appID;
    }

    public static void init(string devKey, string callbackObject)
    {
        AppsFlyerKey = devKey;
        CallbackObject = callbackObject;
    }
}
