// Stand-in for the AdColony SDK: configuration and interstitial ads, answered at once by whether the network is reachable.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType
    {
        AdColonyOrientationAll
    }

    public class AppOptions
    {
        public AdOrientationType AdOrientation { get; set; }
    }

    public class AdOptions
    {
        public bool ShowPostPopup { get; set; }
    }

    public class Zone
    {
        public string Identifier { get; internal set; }
    }

    public class InterstitialAd
    {
        public string ZoneId { get; internal set; }

        /// <summary>Set once shown; an expired ad cannot be shown again.</summary>
        public bool Expired { get; internal set; }
    }

    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnAudioStarted;
        public static event Action<InterstitialAd> OnAudioStopped;
#pragma warning disable CS0414 // raised when an unshown ad times out, which takes longer than any run here
        public static event Action<InterstitialAd> OnExpiring;
#pragma warning restore CS0414

        private static bool Reachable => Application.internetReachability != NetworkReachability.NotReachable;

        /// <summary>For the tests' scene set-up: drops every handler.</summary>
        public static void Reset()
        {
            OnConfigurationCompleted = null;
            OnRequestInterstitial = null;
            OnRequestInterstitialFailed = null;
            OnClosed = null;
            OnAudioStarted = null;
            OnAudioStopped = null;
            OnExpiring = null;
        }

        /// <summary>Offline the configuration never completes, so nothing is raised.</summary>
        public static void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            // The handlers run inside this call, unlike the AdColony SDK, which reports
            // configuration later through native callbacks.
            if (Reachable)
                OnConfigurationCompleted?.Invoke(zoneIds.Select(id => new Zone { Identifier = id }).ToList());
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            if (Reachable)
                OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
            else
                OnRequestInterstitialFailed?.Invoke();
        }

        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null || ad.Expired)
                return;
            ad.Expired = true;
            // All three events fire at once inside ShowAd, unlike the AdColony SDK, where they
            // come while the ad plays and when it closes.
            OnAudioStarted?.Invoke(ad);
            OnAudioStopped?.Invoke(ad);
            OnClosed?.Invoke(ad);
        }
    }
}
