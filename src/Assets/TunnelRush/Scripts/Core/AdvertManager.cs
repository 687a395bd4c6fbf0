namespace VelnoLia.TunnelRush
{
    using System;
    using UnityEngine.Advertisements;

// Shows Unity adverts: a plain one, or a rewarded one that tells the caller whether it was watched to the end
public static class AdvertManager
{
    public static bool AdvertsEnabled { get { return Advertisement.isSupported && Advertisement.isInitialized; } }

    public static void ShowAd()
    {
        Advertisement.Show();
    }

    public static void ShowRewardedAd(Action<bool> callback)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate (ShowResult result)
        {
            callback(result == ShowResult.Finished);
        };
        Advertisement.Show("rewardedVideo", options);
    }
}

}
