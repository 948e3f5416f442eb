using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobManager : SingletonMonoBehaviour<AdmobManager>    // 구글 광고 매니저입니다.
{
    #region 변수목록
    private BannerView _bannerView;    // 배너 뷰 변수입니다.
    private InterstitialAd _interstitial;    // 배너 인터스티셜 변수입니다.
    private RewardBasedVideoAd _admobRewardVideo;    // 애드몹 보상형 비디오 변수입니다.
    private Action<bool> _admobRewardAction;    // 애드몹 보상 이벤트 변수입니다.

    public string _googleBaner;    // 구글 베너 아이디입니다.
    public string _googlefullBannerId;    // 구글 풀배너 아이디입니다.
    public string _googleRewardVideoId;    // 구글 풀보상형 비디오 아이디입니다.

    public string _iosBaner;    // IOS 베너 아이디입니다.
    public string _iosfullBannerId;    // IOS 풀배너 아이디입니다.
    public string _iosRewardVideoId;    // IOS 풀보상형 비디오 아이디입니다.

    private string _bannerID;    // 베너 아이디입니다.
    private string _fullBannerId;    // 풀 배너 아이디입니다.
    private string _videoID;    //비디오 아이디입니다.

    private bool _isInit;    // 초기화 여부입니다.
    private bool _callPosManager;    // 포지션 매니저 호출 여부입니다.
    private bool _isBannerShowingNow;    // 현재 배너 보여주고 있는지 여부입니다.
    private IEnumerator _delayLoadBanner;    // 배너 딜레이 코루틴 변수입니다.

    public bool _isFullAdOpening { get; private set; }//전면광고가 뜨는지 판단
    public int _fullBannerCount { get; set; }//전면광고 연출까지의 카운트
    #endregion

    #region 초기화
    protected override void Awake()    // 처음 시작함수입니다.
    {
        base.Awake();
    }

    public void Init()    // 초기화시키는 함수입니다.
    {
        #region 변수 초기화
        // Both pacing timestamps start at the current UTC time, so the first full-screen ad is
        // already subject to the delay check instead of showing at once.
        SingletonMonoBehaviour<GameManager>.Instance._admobDelay = SingletonMonoBehaviour<GameManager>.Instance._focusAdmobDelay = SingletonMonoBehaviour<GameManager>.Instance.GetUtcTime().Ticks;

        _bannerID = _googleBaner;
        _fullBannerId = _googlefullBannerId;
        _videoID = _googleRewardVideoId;

        _interstitial = new InterstitialAd(_fullBannerId);    // 인터스티셜 변수 초기화
        _interstitial.OnAdClosed += EventAdClose;
        _interstitial.OnAdLoaded += EventAdLoaded;
        _interstitial.OnAdOpening += EventAdOpening;

        // Devices larger than 6.5 inches diagonally get an adaptive-width smart banner; smaller
        // devices keep the fixed-size banner.
        if (SingletonMonoBehaviour<GameManager>.Instance.DeviceDiagonalSizeInInches() > 6.5f)
            _bannerView = new BannerView(_bannerID, AdSize.SmartBanner, AdPosition.Top);    // 배너 뷰 변수 초기화하고 베너 포지션을 정합니다.
        else
            _bannerView = new BannerView(_bannerID, AdSize.Banner, AdPosition.Top);    // 배너 뷰 변수 초기화하고 베너 포지션을 정합니다.
        _bannerView.OnAdLoaded += _bannerView_OnAdLoaded;    // 베너가 로드되었을 때 이벤트를 추가해주는 부분입니다,
        _bannerView.OnAdFailedToLoad += _bannerView_OnAdFailedToLoad;
        _bannerView.OnAdOpening += _bannerView_OnAdOpening;

        var request = new AdRequest.Builder().Build();
        _interstitial.LoadAd(request);    // 광고 로드합니다.
        // The same built request object is reused for the interstitial and the banner load.
        _bannerView.LoadAd(request);  // 배너를 로드합니다.

        // The banner loads hidden; it is only shown once SetBanner(true) has been called, which
        // sets _callPosManager.
        _bannerView.Hide();    // 배너를 보여주지 않습니다.

        _admobRewardVideo = RewardBasedVideoAd.Instance;
        _admobRewardVideo.OnAdLoaded += _admobRewardVideo_OnAdLoaded;
        _admobRewardVideo.OnAdFailedToLoad += _admobRewardVideo_OnAdFailedToLoad;
        _admobRewardVideo.OnAdOpening += _admobRewardVideo_OnAdOpening;
        _admobRewardVideo.OnAdStarted += _admobRewardVideo_OnAdStarted;
        _admobRewardVideo.OnAdRewarded += _admobRewardVideo_OnAdRewarded;
        _admobRewardVideo.OnAdClosed += _admobRewardVideo_OnAdClosed;
        RequestRewardBasedVideo();
        #endregion
        _isInit = true;
    }

    private void _admobRewardVideo_OnAdClosed(object sender, EventArgs e)
    {
        // Music is only resumed if the player has background music enabled, matching the mute done
        // when the video opened.
        if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
            SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(true);

        // Closing consumes the video, so a new one is requested right away to keep one ready.
        RequestRewardBasedVideo();
    }

    private void _admobRewardVideo_OnAdRewarded(object sender, Reward e)
    {
        // The callback fires once per show and is cleared, so a duplicate rewarded event cannot
        // grant the reward twice.
        if (_admobRewardAction != null)
        {
            _admobRewardAction(true);
            _admobRewardAction = null;
        }
    }

    private void _admobRewardVideo_OnAdStarted(object sender, EventArgs e)
    {
        SingletonMonoBehaviour<AdsManager>.Instance._isAdShow = true;
    }

    private void _admobRewardVideo_OnAdOpening(object sender, EventArgs e)
    {
        if (SingletonMonoBehaviour<GameManager>.Instance.isBgm)
            SingletonMonoBehaviour<SoundManager>.Instance.SwitchBgm(false);
    }

    private void _admobRewardVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) { }
    private void _admobRewardVideo_OnAdLoaded(object sender, EventArgs e) { }

    #endregion

    #region 광고 여부 확인
    public bool IsAdReady()    // 광고가 준비되었는지 확인합니다.
    {
        if (_admobRewardVideo.IsLoaded())    // 광고가 완료되었다면,
            return true;    // 준비 완료됨을 리턴합니다.

        // A miss triggers a new load, so a later check may succeed; repeated calls while loading
        // issue repeated requests.
        RequestRewardBasedVideo();    // 광고를 불러옵니다.
        return false;    // 광고 준비 안됨을 리턴합니다.
    }
    #endregion

    #region 광고 보여주기
    public void ShowAdmobVideo(Action<bool> action)    // 애드몹 광고를 보여줍니다.
    {
        // Only the latest callback is kept; a second show before the reward arrives replaces the
        // first callback.
        _admobRewardAction = action;
        _admobRewardVideo.Show();    // 광고를 보여줍니다.
    }

    private void RequestRewardBasedVideo()    // 보상형 비디오 광고를 요청합니다.
    {
        AdRequest request = new AdRequest.Builder().Build();    // 광고를 보여주기 위한 변수를 만듭니다.
        _admobRewardVideo.LoadAd(request, _videoID);    // 광고를 요청합니다.
    }
    #endregion

    #region 베너 관리
    private void _bannerView_OnAdOpening(object sender, EventArgs e)    // 베너가 완료되었을 때 실행되는 이벤트입니다.
    {
        _isBannerShowingNow = true;    // 현재 배너가 보이는지 판단하는 부분입니다.
    }

    private void _bannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)    // 배너가 로드되지 않았을 때 실행되는 이벤트입니다.
    {
        // Only one retry coroutine runs at a time, so repeated load failures do not stack timers.
        if (_delayLoadBanner == null)    // 배너 지연 코루틴이 없을 때,
        {
            _delayLoadBanner = DelayLoadBanner();    // 배너 지역 코루틴을 초기허하고,
            StartCoroutine(_delayLoadBanner);    // 코루틴을 연산합니다.
        }
    }
    IEnumerator DelayLoadBanner()    // 배너 지연이 일어났을 때 실행되는 코루틴 함수입니다.
    {
        float fs = 0;
        // Waits about 30 seconds of scaled game time; with Time.timeScale at 0 the retry never
        // fires.
        while (fs < 30)    // 30초동안,
        {
            fs += Time.deltaTime;
            yield return null;
        }

        // Cleared before reloading so a failure of this new request can start another retry.
        _delayLoadBanner = null;
        var request = new AdRequest.Builder().Build();
        _bannerView.LoadAd(request);    // 배너를 요청합니다.
    }

    private void _bannerView_OnAdLoaded(object sender, EventArgs e)    // 배너가 로드되었을 때 실행되는 이벤트입니다.
    {
        // The banner is only shown if placement was requested, it is not already showing, and the
        // player has not bought ad removal.
        if (_callPosManager && !_isBannerShowingNow && !SingletonMonoBehaviour<GameManager>.Instance._playData._isNoBanner)    // 이벤트 실행되고 배너가 보여지고 있지 않고 광고제거 보너스가 아닐 때,
            _bannerView.Show();    // 배너를 보여줍니다.

        if (_delayLoadBanner != null)    // 딜레이가 되어있을 때,
        {
            // A successful load cancels any pending retry so no extra request is sent later.
            StopCoroutine(_delayLoadBanner);    // 딜레이를 풀고,
            _delayLoadBanner = null;    // 루틴을 null값으로 만듭니다.
        }
    }
    #endregion

    #region 인터스티셜 오픈
    void EventAdOpening(object sender, EventArgs args)
    {
    }

    void EventAdLoaded(object sender, EventArgs args)
    {
    }

    void EventAdClose(object sender, EventArgs args)    // 인터스티셜이 닫혔을 때,
    {
        var request = new AdRequest.Builder().Build();    // 새로 로드를 합니다.
        // The closed interstitial is used up, so a new one is loaded before clearing the opening
        // flag.
        _interstitial.LoadAd(request);
        _isFullAdOpening = false;
    }
    #endregion

    #region 전면광고 몇번 호출했는지 판단
    /// <summary>
    /// Returns true on every (limit + 1)th call, where the limit comes from remote config; e.g. a
    /// limit of 3 gives false, false, false, true, then the cycle restarts.
    /// </summary>
    public bool CheckFullBanner()
    {
        if(_fullBannerCount >= SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._fullBannerCheckCount)
        {
            _fullBannerCount = 0;
            return true;
        }
        _fullBannerCount++;
        return false;
    }
    #endregion
    #region 광고 체크 코드
    public bool SetFullBanner(bool noTime)    // 광고를 보여줍니다.
    {
        // Only one interstitial is shown at a time; the flag stays set until the close event.
        if (_isFullAdOpening)
            return false;

        if (!SingletonMonoBehaviour<GameManager>.Instance._playData._isNoBanner)
        {
            // In this branch the pacing is checked against _focusAdmobDelay. The other branch
            // shows without a time check but still updates _admobDelay.
            if (noTime)
            {
                if (SingletonMonoBehaviour<GameManager>.Instance._focusAdmobDelay != 0)
                {
                    // The elapsed time is measured from the last paced show. For example, with a
                    // 3-minute limit, a call 2 minutes later returns false.
                    var checkTimeSpan = new TimeSpan(SingletonMonoBehaviour<GameManager>.Instance.GetUtcTime().Ticks - SingletonMonoBehaviour<GameManager>.Instance._focusAdmobDelay);    // 광고 딜레이 시간을 확인합니다.
                    if (checkTimeSpan.TotalMinutes < SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._focusAdmobNewDelayCount)    // 광고 딜레이 시간이 현재보다 짧다면,
                        return false;    // 딜레이 중이라고 리턴을 보냅니다.
                }
                if (_interstitial.IsLoaded())   // 인터스티셜 광고가 로드되었을 때,
                {
                    // The timestamp is only updated when an ad actually shows, so a failed attempt
                    // does not restart the wait.
                    SingletonMonoBehaviour<GameManager>.Instance._focusAdmobDelay = SingletonMonoBehaviour<GameManager>.Instance.GetUtcTime().Ticks;    // 광고 시간을 업데이트를 시키고,
                    _interstitial.Show();    // 광고를 보여준 다음,
                    _isFullAdOpening = true;
                    return true;    // 보여줬다고 리턴을 보냅니다.
                }
                else    // 인터스티셜 광고가 로드되지 않았을 때,
                {
                    var request = new AdRequest.Builder().Build();    // 광고를 새로 로드하고
                    _interstitial.LoadAd(request);
                    return false;
                }
            }
            else
            {
                if (_interstitial.IsLoaded())   // 인터스티셜 광고가 로드되었을 때,
                {
                    SingletonMonoBehaviour<GameManager>.Instance._admobDelay = SingletonMonoBehaviour<GameManager>.Instance.GetUtcTime().Ticks;    // 광고 시간을 업데이트를 시키고,
                    _interstitial.Show();    // 광고를 보여준 다음,
                    _isFullAdOpening = true;
                    return true;    // 보여줬다고 리턴을 보냅니다.
                }
                else    // 인터스티셜 광고가 로드되지 않았을 때,
                {
                    var request = new AdRequest.Builder().Build();    // 광고를 새로 로드하고
                    _interstitial.LoadAd(request);
                    return false;
                }
            }
        }
        else
            return false;
    }
    /// <summary>
    /// Replaces the interstitial with a new instance. The opening handler is not re-attached here.
    /// </summary>
    private void GetNewFullAds()    // 광고를 불러옵니다.
    {
        _interstitial.Destroy();
        _interstitial = new InterstitialAd(_fullBannerId);
        _interstitial.OnAdClosed += EventAdClose;
        _interstitial.OnAdLoaded += EventAdLoaded;
        var request = new AdRequest.Builder().Build();
        _interstitial.LoadAd(request);
    }
    #endregion

    #region 배너광고 보여주기
    public void SetBanner(bool isShow)    // 광고를 보여줍니다.
    {
        if (!_isInit)
            return;
        _callPosManager = isShow;

         // While offline the banner state is left alone, except that it is hidden for ad-free
         // players.
         if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (SingletonMonoBehaviour<GameManager>.Instance._playData._isNoBanner)
                _bannerView.Hide();
            return;
        }

        if (isShow && !SingletonMonoBehaviour<GameManager>.Instance._playData._isNoBanner)    // 배너를 보여줄 때,
            _bannerView.Show();    // 배너를 보여줍니다.
        else    // 배너를 감춰야 할 때,
            _bannerView.Hide();    // 배너를 감춥니다.
    }
    #endregion
    protected override void OnDestroy()    // 해당 애드몹 사용이 끝난 경우 호출됩니다.
    {
        base.OnDestroy();
    }
}
