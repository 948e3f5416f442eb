/*
 * Wraps Firebase Analytics behind a singleton. It holds the custom event and parameter names,
 * turns on collection and records a login in Init, and offers helpers that send sign-up, screen,
 * purchase and arbitrary events and set the user id.
 */
using UnityEngine;
using Firebase.Analytics;

public class FireBaseAnalyticsManager : SingletonMonoBehaviour<FireBaseAnalyticsManager>
{
    /// <summary>
    /// Custom parameter keys. Inside this class only the in-app item key is used, by
    /// SetPurchaseLog, and the rest can build Parameter arrays for SendLog.
    /// </summary>
    public readonly string _parameterInappItem = "inapp_item";
    public readonly string _parameterLoginKind = "login_kind";
    public readonly string _parameterScreenKind = "screen_kind";
    public readonly string _parameterButtonKind = "button_kind";
    public readonly string _parameterTierUp = "tier_up";
    public readonly string _parameterWave = "wave";

    /// <summary>
    /// Custom event names. Inside this class only _eventScreen is used, by SendScreenLog.
    /// </summary>
    public readonly string _eventScreen = "screen";
    public readonly string _eventButton = "button_click";
    public readonly string _eventAdCoin = "ad_coin";
    public readonly string _eventAdMeat = "ad_meat";
    public readonly string _eventFreeCoin = "free_coin";
    public readonly string _eventWaveClear = "wave_clear";
    public readonly string _eventContinueGameAd = "game_continueAd";
    public readonly string _eventContinueGameMeat = "game_continueMeat";
    public readonly string _eventInstantItem = "instant_item";

    protected override void Awake()
    {
        base.Awake();
    }
    public void Init()
    {
        // Collection is turned on before the sign-up property and the login event, so those first
        // records are collected.
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        // 해당 이벤트 후 Property를 붙이는 경우도 있다.
        FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }
    /// <summary>
    /// 회원가입 로그
    /// </summary>
    /// <param name="item"></param>
    /// <param name="value"></param>
    public void SendSignUpLog(string item, string value)
    {
        // Sends one parameter, where item is the parameter name and value is its string value.
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSignUp, item, value);
    }
    /// <summary>
    /// 화면 로그
    /// </summary>
    /// <param name="item"></param>
    /// <param name="value"></param>
    public void SendScreenLog(string item, string value)
    {
        FirebaseAnalytics.LogEvent(_eventScreen, item, value);
    }
    /// <summary>
    /// Log
    /// </summary>
    public void SendLog(string eventName, Parameter[] param)
    {
        FirebaseAnalytics.LogEvent(eventName, param);
    }
    public void SetPurchaseLog(string itemId, double value, string currency, string transactionId)
    {
        // The purchase is logged under the standard add-payment-info event, with the item id under
        // a custom key and the transaction id, currency and numeric value under standard keys.
        var p = new Parameter[] {
            new Parameter(_parameterInappItem, itemId),
            new Parameter(FirebaseAnalytics.ParameterTransactionId, transactionId),
            new Parameter(FirebaseAnalytics.ParameterCurrency, currency),
            new Parameter(FirebaseAnalytics.ParameterValue, value)
        };

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo, p);
    }
    /// <summary>
    /// 아이디를 지정하는걸 추천한다.
    /// </summary>
    /// <param name="id"></param>
    public void SetUserId(string id)
    {
        FirebaseAnalytics.SetUserId(id);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
