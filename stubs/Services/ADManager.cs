// Stand-in for the ad network's plugin (not its code): it reaches no ad network and shows
// nothing. It prints what the game asked and keeps whether the banner is shown.
using UnityEngine;

public class ADManager
{
    private static ADManager _instance;

    public static ADManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Whether the banner would be on screen now.
    /// </summary>
    public bool isBannerShown { get; private set; }

    public void Showbanner()
    {
        isBannerShown = true;
        Debug.Log("[ads] banner shown");
    }

    public void Hidebanner()
    {
        isBannerShown = false;
        Debug.Log("[ads] banner hidden");
    }

    public void ShowInterstitialVideoAd(string place)
    {
        Debug.Log("[ads] interstitial asked: " + place);
    }

    public void ShowNativeAd2(string place, Rect rect)
    {
        Debug.Log("[ads] native ad asked: " + place + " " + rect);
    }

    public void HideNativeAd()
    {
        Debug.Log("[ads] native ad hidden");
    }

    public void ShowNativeIconAd()
    {
        Debug.Log("[ads] icon ad asked");
    }
}
