// Stand-in for the ad service: the singleton that the scripts call; it shows no ad, it writes one line.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstialAd()
    {
        // Ad stub prints only.
        print("ad: interstitial ad (none shown here)");
    }
}
