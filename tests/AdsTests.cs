using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AWatchedAdmobVideoRewardsOnceWithTheMusicMutedWhileItPlays()
    {
        Play.Start(Play.Database());
        var bgm = SoundManager.Instance._bgmSource;
        var rewards = new List<bool>();
        bool mutedWhilePlaying = false;

        Assert.True(AdmobManager.Instance.IsAdReady());
        AdmobManager.Instance.ShowAdmobVideo(r => { rewards.Add(r); mutedWhilePlaying = bgm.mute; });
        RewardBasedVideoAd.Instance.Show(); // a further video the game did not ask for

        // A single true shows that the second, unrequested show did not call the game's callback
        // again. The mute flag is read inside the callback, so it shows that the music was muted
        // then and unmuted afterwards.
        Assert.Equal(new[] { true }, rewards);
        Assert.True(mutedWhilePlaying);
        Assert.False(bgm.mute);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void AWatchedAdOfTheNetworkAdsOrderPicksCallsBackTrue()
    {
        Play.Start(Play.Database()); // AdsOrder 0: AppLovin first
        bool? watched = null, appLovinLeft = null;

        Assert.True(AdsManager.Instance.GetAdReady());
        // The callback reads AppLovin's readiness at that moment, so false there shows that
        // AppLovin's ad was the one used.
        Assert.True(AdsManager.Instance.ShowAds(r => { watched = r; appLovinLeft = AppLovin.IsIncentInterstitialReady(); }));

        Assert.True(watched);
        Assert.False(appLovinLeft);
        Assert.True(AppLovin.IsIncentInterstitialReady()); // the next one is loaded
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void FullScreenAdsAreCountedOutAndPaced()
    {
        Play.Start(Play.Database()); // FullBannerCount 2, FocusAdmobNewDelay 1.5 minutes
        var admob = AdmobManager.Instance;

        // With a count of 2, two calls are let through before the third shows an ad: false, false,
        // true, and then the cycle repeats.
        Assert.Equal(new[] { false, false, true, false, false, true }, Enumerable.Range(0, 6).Select(_ => admob.CheckFullBanner()));

        Assert.False(admob.SetFullBanner(true)); // the delay runs from the start
        // Moving the stored pacing time two minutes back gets past the 1.5-minute delay, so the
        // next show is allowed.
        GameManager.Instance._focusAdmobDelay = DateTime.UtcNow.AddMinutes(-2).Ticks;
        Assert.True(admob.SetFullBanner(true));
        Assert.False(admob.SetFullBanner(true)); // and again from that show
        // A false argument is not held by the delay, since it succeeds 0.1 seconds after the last
        // show; here only the ad still open blocks it.
        Assert.False(admob.SetFullBanner(false)); // one is open
        Engine.Run(0.1f);
        Assert.True(admob.SetFullBanner(false)); // closed, the next one loaded: none is open
    }

    [Fact]
    public void SetBannerShowsAndHidesTheBannerButOfflineLeavesIt()
    {
        Play.Start(Play.Database());
        var admob = AdmobManager.Instance;
        var banner = (BannerView)typeof(AdmobManager).GetField("_bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admob);

        Assert.True(banner.IsShown); // GameManager's SetBanner(true) at load
        admob.SetBanner(false);
        Assert.False(banner.IsShown);
        admob.SetBanner(true);
        Assert.True(banner.IsShown);
        // The variable is read when SetBanner is called, so offline play starts mid-test. It stays
        // set until the next Play.Start clears it.
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", "1");
        admob.SetBanner(false);
        Assert.True(banner.IsShown);
    }

    [Fact]
    public void AdsOrderOnePicksAdColonyWhenBothAreLoaded()
    {
        Play.Start(Play.Database(db => db["GameInfo"]["Aos"]["AdsOrder"] = 1));
        bool? watched = null, appLovinLeft = null;

        Assert.True(AppLovin.IsIncentInterstitialReady());
        Assert.True(AdsManager.Instance.GetAdReady());
        AdsManager.Instance.ShowAds(r => { watched = r; appLovinLeft = AppLovin.IsIncentInterstitialReady(); });

        Assert.True(watched);
        // AppLovin is still ready inside the callback, so its ad was left unused and AdColony's
        // played.
        Assert.True(appLovinLeft);
    }

    [Fact]
    public void OfflineShowAdsShowsTheMessageAndCallsBackFalse()
    {
        var root = Play.Start(offline: true);
        bool? watched = null;

        Assert.False(AdsManager.Instance.ShowAds(r => watched = r));

        Assert.False(watched);
        string screen = Scene.Screen(root);
        Assert.Contains("== MessagePopup ==", screen);
        // The expected texts come from MessageManager itself, so the test checks which messages
        // appear, not their wording.
        Assert.Contains("MessageTitle: " + MessageManager.Instance.GetMessage(44), screen);
        Assert.Contains("Message: " + MessageManager.Instance.GetMessage(3), screen);
    }

    [Fact]
    public void AnAdClosedEarlyCallsBackFalse()
    {
        Play.Start(Play.Database());
        AppLovin.UserClosesEarly = true;
        bool? watched = null;

        Assert.True(AdsManager.Instance.GetAdReady());
        AdsManager.Instance.ShowAds(r => watched = r);

        Assert.False(watched);
    }
}
