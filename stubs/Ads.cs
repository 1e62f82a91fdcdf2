// Stand-in for the ad services: shows no ad and logs each request.
using UnityEngine;

public class AdsController
{
    public static AdsController instance = new AdsController();

    public void ShowBannerTL() { Debug.Log("Ad request: banner top left"); }
    public void ShowBannerTC() { Debug.Log("Ad request: banner top centre"); }
    public void ShowIntertestial() { Debug.Log("Ad request: interstitial"); }
}

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public void HideBannerView() { Debug.Log("Ad request: hide banner"); }
}
