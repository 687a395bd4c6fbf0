// Plain stand-in for Unity Ads (UnityEngine.Advertisements): no adverts are served. It says it is supported
// and initialized, prints each advert it is asked to show and reports it watched to the end; a test may set
// it to not initialized, and then every advert fails.
namespace UnityEngine.Advertisements
{
    using System;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
    public static bool isInitialized = true;

    public static bool isSupported { get { return true; } }

    public static void Show(string placementId = "video", ShowOptions options = null)
    {
        if (isInitialized)
            Console.WriteLine("Advert shown: " + placementId);
        if (options != null && options.resultCallback != null)
            options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
    }
}
}
