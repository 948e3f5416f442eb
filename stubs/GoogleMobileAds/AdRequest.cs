// Stand-in for the Google Mobile Ads SDK: ad request, size, position and event data; ads load when the network is reachable.
using System;
using System.Collections.Generic;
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

    /// <summary>
    /// Runs an ad's later events in the next frame, on the game's thread, as the player's own
    /// action (closing the ad) would raise them.
    /// </summary>
    internal class AdEventQueue : MonoBehaviour
    {
        private static readonly Queue<Action> _events = new Queue<Action>();

        internal static void NextFrame(Action raise)
        {
            // The queue's object goes with its scene; a new scene starts an empty queue.
            if (null == GameObject.Find("AdEventQueue"))
            {
                _events.Clear();
                new GameObject("AdEventQueue").AddComponent<AdEventQueue>();
            }
            _events.Enqueue(raise);
        }

        private void Update()
        {
            while (_events.Count > 0)
                _events.Dequeue()();
        }
    }
}
