/*
 * What an ad provider serves: banners, interstitials and rewarded videos.
 */
public interface IAdsProvider
{
    void Init();
    void ShowBanner();
    void RemoveBanner();
    bool IsInterstitialReady();
    void LoadInterstitial();
    void ShowInterstitial();
    bool IsVideoReady();
    void LoadVideoAds();
    void ShowVideoAds(System.Action<bool> showAction);
}
