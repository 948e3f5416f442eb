/*
 * Plays rewarded video ads from two networks, AdColony and AppLovin, and tells a caller whether
 * the reward was earned. Init configures AdColony with the Android ids and starts an AppLovin
 * load; the AdColony handlers keep _Ad and _isAdColonyCanRequest in step so that a held ad is not
 * thrown away by a new request. GetAdReady must be called before ShowAds: it picks _adsKind by the
 * order index from FireBaseDatabaseManager, and ShowAds stores the callback in _action and plays
 * that network. While either network plays, background music is paused if the player has it on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AdColony;

public class AdsManager : SingletonMonoBehaviour<AdsManager>    // 광고 관리와 관련된 클래스입니다.
{
    #region 변수목록
    /// <summary>
    /// Callback given to ShowAds: called with true when an AdColony ad closes, with _appLovinReward
    /// when an AppLovin ad is hidden, or with false at once when offline.
    /// </summary>
    private Action<bool> _action;
    /// <summary>
    /// Network picked by GetAdReady and read by ShowAds, which can switch it to APPLOVIN when the
    /// AdColony ad has expired.
    /// </summary>
    private ADS_KIND _adsKind;
    private Dictionary<string, object> _option;
    /// <summary>
    /// Loaded AdColony ad, set by Ads_OnRequestInterstitial and cleared by RequestAdcolony before
    /// each request, so null means none is ready.
    /// </summary>
    private InterstitialAd _Ad;
    private string _adcolonyAppId;    // 애드콜로니 앱 아이디입니다.
    private string[] _adcolonyZoneId;    // 애드콜로니 존 아이디입니다.
    [Header("Android Setting")]
    public string _androidAppid;    // 안드로이드 애드콜로니 앱아이디입니다.
    public string _androidZoneid;    // 안드로이드 애드콜로니 존아이디입니다.
    [Header("IOS Setting")]
    public string _iosAppid;    // IOS 애드콜로니 앱 아이디입니다.
    public string _iosZoneid;    // IOS 애드콜로니 존 아이디입니다.
    #endregion

    #region 초기화
    protected override void Awake()    // 처음 실행되는 함수입니다.
    {
        base.Awake();
    }
    public void Init() // 광고를 초기화하는 함수입니다.
    {
        AdcolonyAdsInit(); // 애드콜로니 초기화시키는 함수입니다.
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener("AdsManager");
        AppLovin.LoadRewardedInterstitial();
    }

    private void AdcolonyAdsInit()    // 애드콜로니를 초기화시키는 함수입니다.
    {
        // Only the Android ids are read here, and the zone goes into a one-element array because
        // only index 0 is ever requested.
        _adcolonyAppId = _androidAppid;    // 안드로이드 애드콜로니 앱아이디를 불러옵니다.
        _adcolonyZoneId = new string[] { _androidZoneid };

        AppOptions appOptions = new AdColony.AppOptions();    // 애드콜로니 옵션을 만듭니다.
        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;    // 애드콜로니를 모든 화면으로 설정합니다.
        // Handlers are attached before Configure so that the configuration-completed event, which
        // sends the first request, is caught.
        Ads.OnConfigurationCompleted += Ads_OnConfigurationCompleted;
        Ads.OnClosed += Ads_OnClosed;
        Ads.OnRequestInterstitial += Ads_OnRequestInterstitial;
        Ads.OnRequestInterstitialFailed += Ads_OnRequestInterstitialFailed;
        Ads.OnAudioStarted += Ads_OnAudioStarted;
        Ads.OnAudioStopped += Ads_OnAudioStopped;
        Ads.OnExpiring += Ads_OnExpiring;
        Ads.Configure(_adcolonyAppId, appOptions, _adcolonyZoneId);
    }

    private void Ads_OnAudioStopped(InterstitialAd obj)
    {
        if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
            SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(true);
    }

    private void Ads_OnAudioStarted(InterstitialAd obj)
    {
        if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
            SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(false);
    }

    /// <summary>
    /// An expiring ad can't be shown any more, so the gate is opened and a replacement is requested
    /// at once.
    /// </summary>
    private void Ads_OnExpiring(InterstitialAd obj)
    {
        _isAdColonyCanRequest = true;
        RequestAdcolony();
    }

    /// <summary>
    /// Gate for RequestAdcolony: opened after configuration, a failed request, a close or an
    /// expiry, and shut when an ad loads, so a held ad stays until it is used or expires.
    /// </summary>
    bool _isAdColonyCanRequest = false;
    /// <summary>
    /// No retry is made here; the next request comes when GetAdReady or ShowAds calls
    /// RequestAdcolony.
    /// </summary>
    private void Ads_OnRequestInterstitialFailed()
    {
        _isAdColonyCanRequest = true;
    }

    private void Ads_OnRequestInterstitial(InterstitialAd obj)
    {
        _Ad = obj;
        _isAdColonyCanRequest = false;
    }

    private void Ads_OnClosed(InterstitialAd obj)
    {
        _isAdColonyCanRequest = true;
        RequestAdcolony();
        // The AdColony path passes true without reading any reward result, after a new ad has been
        // requested.
        _action(true);
    }

    private void Ads_OnConfigurationCompleted(List<Zone> obj)
    {
        _isAdColonyCanRequest = true;
        RequestAdcolony();
    }

    private void RequestAdcolony()
    {
        if (!_isAdColonyCanRequest)
            return;
        // Clearing first makes GetAdReady see no AdColony ad until Ads_OnRequestInterstitial
        // delivers the new one.
        _Ad = null;
        AdOptions new_options = new AdOptions();
        new_options.ShowPostPopup = false;
        Ads.RequestInterstitialAd(_adcolonyZoneId[0],new_options);
    }

    const string VIDEOBEGAN = "VIDEOBEGAN";
    const string VIDEOSTOPPED = "VIDEOSTOPPED";
    const string LOADEDREWARDED = "LOADEDREWARDED";
    const string LOADREWARDEDFAILED = "LOADREWARDEDFAILED";
    const string HIDDENREWARDED = "HIDDENREWARDED";
    const string REWARDAPPROVEDINFO = "REWARDAPPROVEDINFO";
    const string REWARDREJECTED = "REWARDREJECTED";
    const string USERCLOSEDEARLY = "USERCLOSEDEARLY";
    /// <summary>
    /// Set true by ShowAds and on VIDEOBEGAN, and also by AdmobManager when its video starts.
    /// </summary>
    public bool _isAdShow { get; set; }
    /// <summary>
    /// Reward result of the current AppLovin show: set true before showing, true again on approval,
    /// false on rejection or early close, then passed to _action when the ad is hidden.
    /// </summary>
    private bool _appLovinReward = false;

    private string[] _appLovinEvent = null;
    private void onAppLovinEventReceived(string _event)
    {
        // AppLovin events arrive as text; only the part before the first '|' picks the case, so
        // "REWARDAPPROVEDINFO|10|coins" gives name, amount 10 and type "coins".
        _appLovinEvent = _event.Split(new char[] { '|' });

        switch (_appLovinEvent[0])
        {
            case VIDEOBEGAN:
                if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
                    SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(false);
                _isAdShow = true;
                break;
            case VIDEOSTOPPED:
                if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
                    SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(true);
                break;
            case REWARDAPPROVEDINFO:
                double _rewardAmount = double.Parse(_appLovinEvent[1]);
                string _rewardType = _appLovinEvent[2];
                _appLovinReward = true;
                break;
            case REWARDREJECTED:
            case USERCLOSEDEARLY:
                _appLovinReward = false;
                break;
            case LOADEDREWARDED:
                break;
            case LOADREWARDEDFAILED:
                break;
            case HIDDENREWARDED:
                // Hidden ends an AppLovin show: the caller gets the result and the next ad starts
                // loading.
                _action(_appLovinReward);
                AppLovin.LoadRewardedInterstitial();
                break;
        }
    }
    #endregion

    public bool GetAdReady()
    {
        // Index 0 tries AppLovin first, then AdColony; index 1 tries AdColony first, then
        // AppLovin; any other value returns false. Whichever network isn't chosen is asked to
        // load. Example: index 1, _Ad expired, AppLovin ready: AdColony is re-requested, _adsKind
        // becomes APPLOVIN and true is returned.
        switch(SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._adsOrderIndex)
        {
            case 0:
                if (AppLovin.IsIncentInterstitialReady())
                {
                    _adsKind = ADS_KIND.APPLOVIN;
                    // AppLovin is chosen, but AdColony is still kept loading as a backup.
                    if (_Ad == null)
                        RequestAdcolony();
                    return true;
                }
                else
                {
                    AppLovin.LoadRewardedInterstitial();
                    if (_Ad != null)
                    {
                        if (_Ad.Expired)
                        {
                            RequestAdcolony();
                            return false;
                        }
                        _adsKind = ADS_KIND.ADCOLONY;
                        return true;
                    }
                    else
                    {
                        RequestAdcolony();
                        return false;
                    }
                }
            case 1:
                if (_Ad != null && !_Ad.Expired)
                {
                    _adsKind = ADS_KIND.ADCOLONY;
                    if (!AppLovin.IsIncentInterstitialReady())
                        AppLovin.LoadRewardedInterstitial();
                    return true;
                }
                else
                {
                    RequestAdcolony();
                    if (AppLovin.IsIncentInterstitialReady())
                    {
                        _adsKind = ADS_KIND.APPLOVIN;
                        return true;
                    }
                    else
                    {
                        AppLovin.LoadRewardedInterstitial();
                        return false;
                    }
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns false only when offline, after showing a message popup and passing false to the
    /// callback; otherwise it returns true.
    /// </summary>
    public bool ShowAds(Action<bool> action)    // 광고를 보여주는 함수입니다.
    {
        _action = action;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingletonMonoBehaviour<MessagePopupManager>.Instance.PopupMessage(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(44), SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(3), BUTTON_KIND.OK, null, null, null);
            _action(false);
            _action = null;
            return false;
        }

        _isAdShow = true;
        switch (_adsKind)
        {
            case ADS_KIND.ADCOLONY:
                if (_Ad!= null && !_Ad.Expired)
                    AdColony.Ads.ShowAd(_Ad);
                else
                {
                    _isAdColonyCanRequest = true;
                    RequestAdcolony();
                    if (AppLovin.IsIncentInterstitialReady())
                    {
                        _adsKind = ADS_KIND.APPLOVIN;
                        _appLovinReward = true;
                        AppLovin.ShowRewardedInterstitial();
                    }
                    else
                    {
                        AppLovin.LoadRewardedInterstitial();
                    }
                }
                break;
            case ADS_KIND.APPLOVIN:
                _appLovinReward = true;
                AppLovin.ShowRewardedInterstitial();
                break;
        }
        return true;
    }

    protected override void OnDestroy()    // 해당 광고와 관련된 클래스가 파괴될 때 실행됩니다.
    {
        base.OnDestroy();
    }
}
