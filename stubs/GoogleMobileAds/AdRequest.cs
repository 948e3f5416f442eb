// Stand-in for the Google Mobile Ads SDK: ad request, size, position and event data; ads load when the network is reachable.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; internal set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; internal set; }
        public double Amount { get; internal set; }
    }

    internal static class Network
    {
        internal static bool Reachable => Application.internetReachability != NetworkReachability.NotReachable;

        internal static AdFailedToLoadEventArgs Failure => new AdFailedToLoadEventArgs { Message = "Network Error: no internet connection" };
    }
}
