// Stand-in for the Google Mobile Ads SDK: a banner, loaded at once when the network is reachable.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool _loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning disable CS0067 // raised when the user taps the banner, which no one does here
        public event EventHandler<EventArgs> OnAdOpening;
#pragma warning restore CS0067

        /// <summary>Set by Show once loaded, cleared by Hide.</summary>
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            if (Network.Reachable)
            {
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, Network.Failure);
            }
        }

        public void Show()
        {
            if (_loaded)
                IsShown = true;
        }

        public void Hide()
        {
            IsShown = false;
        }
    }
}
