// Stand-ins for the game's ad and share plug-ins, not the plug-ins themselves: each prints one line
// saying what it would show or share.
using UnityEngine;

public static class AdsManager
{
    public static void ShowHeyzapInterstitial() => MonoBehaviour.print("ad: Heyzap interstitial");
}

/// <summary>The component on the main menu's ad object: a Unity ad shows while it is enabled and asked for.</summary>
public class CallUnityAd : MonoBehaviour
{
    public static bool isShowunityAd;

    void OnEnable()
    {
        if (isShowunityAd) print("ad: Unity ad");
    }
}

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => MonoBehaviour.print($"share: {title} {url}");
}
