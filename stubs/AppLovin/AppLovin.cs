// Stand-in for the AppLovin SDK: one rewarded video, whose events go as text to the listener GameObject.
using UnityEngine;

public static class AppLovin
{
    private const string RewardAmount = "1";
    private const string RewardType = "coins";

    private static bool _initialized;
    private static string _listenerName;
    private static bool _loaded;

    /// <summary>Set only by tests: shown ads are closed by the user before the reward (until set back or Reset).</summary>
    public static bool UserClosesEarly { get; set; }

    /// <summary>For the tests' scene set-up: forgets initialisation, listener, loaded ad and UserClosesEarly.</summary>
    public static void Reset()
    {
        _initialized = false;
        _listenerName = null;
        _loaded = false;
        UserClosesEarly = false;
    }

    public static void InitializeSdk()
    {
        _initialized = true;
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        _listenerName = gameObjectName;
    }

    /// <summary>Loads only once the SDK is initialised and the network is reachable.</summary>
    public static void LoadRewardedInterstitial()
    {
        if (_initialized && Application.internetReachability != NetworkReachability.NotReachable)
        {
            _loaded = true;
            Send("LOADEDREWARDED");
        }
        else
        {
            Send("LOADREWARDEDFAILED");
        }
    }

    public static bool IsIncentInterstitialReady()
    {
        return _loaded;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!_loaded)
            return;
        _loaded = false;
        Send("VIDEOBEGAN");
        Send(UserClosesEarly ? "USERCLOSEDEARLY" : "REWARDAPPROVEDINFO|" + RewardAmount + "|" + RewardType);
        Send("VIDEOSTOPPED");
        Send("HIDDENREWARDED");
    }

    private static void Send(string text)
    {
        if (_listenerName != null)
            GameObject.Find(_listenerName)?.SendMessage("onAppLovinEventReceived", text);
    }
}
