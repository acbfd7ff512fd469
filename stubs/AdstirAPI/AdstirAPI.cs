// Stand-in for the AdstirAPI banner ad SDK (not the real SDK): a plain stand-in that keeps whether it was set up,
// whether its banner shows (logged as it shows and hides) and how many interstitials were asked for. No ad is
// fetched or drawn.
public static class AdstirAPI
{
    public static bool IsInit { get; private set; }
    public static bool IsBannerShown { get; private set; }
    public static int InterstitialCount { get; private set; }

    internal static void Reset()
    {
        IsInit = IsBannerShown = false;
        InterstitialCount = 0;
    }

    public static void Init() { IsInit = true; }
    public static void ShowBanner() { IsBannerShown = true; UnityEngine.Debug.Log("AdstirAPI: banner shown"); }
    public static void HideBanner() { IsBannerShown = false; UnityEngine.Debug.Log("AdstirAPI: banner hidden"); }
    public static void ShowInterstitial() { InterstitialCount++; }
}
