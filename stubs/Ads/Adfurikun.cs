// Stand-in for the Adfurikun ad SDK's component: banner and interstitial ads by ad index.
// It prints what it was asked to show; while the component is disabled (SDK not started) it shows nothing.
using UnityEngine;

public partial class AdfurikunUtility : MonoBehaviour {
	public void ShowBannerAd(int adIdx) { if (enabled) Debug.Output("[ad] banner " + adIdx + " shown"); }
	public void HideBannerAd(int adIdx) { if (enabled) Debug.Output("[ad] banner " + adIdx + " hidden"); }
	public void ShowInterstitialAd(int adIdx) { if (enabled) Debug.Output("[ad] interstitial " + adIdx + " shown"); }
}
