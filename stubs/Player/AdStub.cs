// Stand-in for the ad SDK, not an ad network: answers whether a video is ready, and reports a shown
// video as watched ("VideoAdPresent") or failed ("VideoAdFailure") through the SDK router.
using GameExtension;

public class AdStub : IAd
{
    public bool Ready = true;
    public bool Fail = false;

    public bool CheckVideoADReady(string blockId) { return Ready; }

    public void ShowVideoAD(string blockId)
    {
        SDKManager.Instance.SDKEventRouter.DispatchEvent(Fail ? "VideoAdFailure" : "VideoAdPresent", blockId);
    }

    public bool CheckScreenADReady(string blockId) { return false; }
    public bool CheckBannerAdReady(string blockId) { return false; }
    public bool CheckNativeAdReady(string blockId) { return false; }
    public void ShowScreenAD(string blockId) { }
    public void ShowBannerAD(string blockId) { }
    public void CloseBannerAD(string blockId) { }
    public void ShowNativeAd(string blockId) { }
}
