using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the play data and the app-wide state, and starts the game: remote settings, analytics and
/// ads, then the daily missions once the settings are in.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    #region Variable.
    // Seconds of real time the remote settings may take before the game goes on without them.
    private const float GAME_INFO_TIMEOUT = 10f;

    public readonly string FILENAME = "PLAY_DATA";

    public CPlayData _playData { get; private set; }

    public bool isBgm = true;
    public bool _isUpdate;

    public string[] _noticeUrl = new string[0];
    public string[] _noticeLink = new string[0];
    public int[] _noticeIndex = new int[0];
    public string _marketUrl { get; private set; }
    public string _gameVersion { get; private set; }

    // Ticks (UTC) of the last full-screen ads.
    public long _admobDelay;
    public long _focusAdmobDelay;

    public int _doublePointCount;
    public bool _canScrollDrag { get; private set; }
    #endregion

    #region Initialize.
    protected override void Awake()
    {
        base.Awake();

        _gameVersion = Application.version;

        if (EncryptedPlayerPrefs.HasKey(FILENAME))
            _playData = (CPlayData)ConvertData.LoadData(EncryptedPlayerPrefs.GetString(FILENAME));
        else
            _playData = new CPlayData();
    }

    private IEnumerator Start()
    {
        FireBaseDatabaseManager.Instance.Init();
        FireBaseDatabaseManager.Instance.GetGameInfo();
        FireBaseAnalyticsManager.Instance.Init();
        AdmobManager.Instance.Init();
        AdsManager.Instance.Init();
        AdmobManager.Instance.SetBanner(true);

        // A frame first, so the popup opens after every script's Start (the first deal puts the
        // status to PLAY).
        yield return null;

        float startTime = Time.realtimeSinceStartup;
        while (!FireBaseDatabaseManager.Instance._getGameInfo)
        {
            if (Time.realtimeSinceStartup - startTime > GAME_INFO_TIMEOUT)
                FireBaseDatabaseManager.Instance.StopGetGameInfo();
            yield return null;
        }

        UIDailyMission.Instance.ScriptOpen();
    }
    #endregion

    #region Public Method.
    public void SavePlayInfo(Action action = null)
    {
        EncryptedPlayerPrefs.SetString(FILENAME, ConvertData.SaveData(_playData));

        if (null != action)
            action();
    }

    public DateTime GetUtcTime()
    {
        return DateTime.UtcNow;
    }

    public DateTime GetLocalTime()
    {
        return DateTime.Now;
    }

    public float DeviceDiagonalSizeInInches()
    {
        float width = Screen.width / Screen.dpi;
        float height = Screen.height / Screen.dpi;

        return (float)Math.Sqrt(width * width + height * height);
    }

    public void SetMarketUrl(string url)
    {
        _marketUrl = url;
    }

    /// <summary>
    /// Reads a remote float the same way whatever the device's culture: a number the device wrote
    /// with its own decimal separator, or one written with a point.
    /// </summary>
    public static float CultureNumeric(string value)
    {
        return float.Parse(value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "."), CultureInfo.InvariantCulture);
    }

    public void SetTimeScale(float value)
    {
        Time.timeScale = value;
    }

    public void SetCanScrollDrag(bool value)
    {
        _canScrollDrag = value;
    }
    #endregion
}
