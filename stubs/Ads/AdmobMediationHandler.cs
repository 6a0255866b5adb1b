// Stands in for the publisher's AdMob mediation plugin: a rewarded video that plays at once, pausing and resuming the game.
using UnityEngine;

public class AdmobMediationHandler
{
    public static readonly AdmobMediationHandler Instance = new AdmobMediationHandler();

    bool rewardVideoLoaded;

    public void PreloadRewardVideoAd()
    {
        rewardVideoLoaded = true;
    }

    public bool RewardedVideoLoaded()
    {
        return rewardVideoLoaded;
    }

    /// <summary>
    /// Uses the ready ad up; while it covers the screen the game is paused, as on a phone.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        rewardVideoLoaded = false;
        Debug.Log("[ad] rewarded video");
        Engine.Broadcast("OnApplicationPause", true);
        Engine.Broadcast("OnApplicationPause", false);
    }

    /// <summary>
    /// Stand-in hook: no ad ready, as at launch.
    /// </summary>
    internal static void Clear()
    {
        Instance.rewardVideoLoaded = false;
    }
}
