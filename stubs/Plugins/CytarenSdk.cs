// Stand-in for the Cytaren ad SDK: no ad is shown; a rewarded video reports that it was watched.
using System;
using UnityEngine;

public class CytarenSdk
{
    public static CytarenSdk Instance { get; } = new CytarenSdk();

    public void ShowInterstitial()
    {
        Debug.Log("Ad: interstitial (none shown)");
    }

    public static void PlayVideo(Action onRewarded)
    {
        Debug.Log("Ad: rewarded video watched");
        onRewarded();
    }
}
