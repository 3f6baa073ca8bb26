// Stand-in for the ads SDK (ConsoliGSSUtills, ConsoliAds, ConsentScript): no ad is shown, each call prints
// a line; a rewarded video counts as watched to its end at once and raises onRewardedVideoAdCompletedEvent,
// unless a test's own call has it closed early.
using System;
using UnityEngine;

public static class ConsoliGSSUtills
{
    public static void logScreen(string screen) { Debug.Log("[ads] log: " + screen); }

    public static void showBanner() { Debug.Log("[ads] banner shown"); }

    public static void hideBanner() { Debug.Log("[ads] banner hidden"); }

    public static void showAd(int placement) { Debug.Log("[ads] ad asked for, placement " + placement); }

    public static void showRewardedVideo()
    {
        if (ConsoliAds.closedEarly)
        {
            Debug.Log("[ads] rewarded video closed early");
            return;
        }
        Debug.Log("[ads] rewarded video watched");
        ConsoliAds.RaiseRewardedVideoCompleted();
    }

    public static void openRateApp() { Debug.Log("[ads] rate page opened"); }

    public static void sendFeedbackEmail() { Debug.Log("[ads] feedback mail opened"); }

    public static void removeAds() { Debug.Log("[ads] ads removed"); }
}

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    internal static bool closedEarly;

    public static event Action onRewardedVideoAdCompletedEvent;

    public void initialize(bool userConsent) { Debug.Log("[ads] initialized, consent " + userConsent); }

    internal static void RaiseRewardedVideoCompleted() { onRewardedVideoAdCompletedEvent?.Invoke(); }
}

public static class ConsentScript
{
    /// <summary>No consent is asked for here.</summary>
    public static bool showConsent() { return false; }
}
