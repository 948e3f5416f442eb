// Stand-in for the Google Mobile Ads SDK: a full-screen ad, loaded at once when the network is reachable, used up when
// shown, and closed by the player in the next frame.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool _loaded;
        private bool _destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            if (_destroyed || !Network.Reachable)
                return; // a failed load: the callers take no failure event from this class
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
                return;
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            AdEventQueue.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }
}
