/*
 * Loads the game's tunable settings from the Firebase Realtime Database, keeps an encrypted local
 * copy, and writes played card decks back. Init sets default values and, when online, resolves
 * Firebase dependencies before taking the root reference. GetGameInfo loads the cached CConfigData
 * and reads the remote DataVersion. Only when that is newer than the cached one does it read the
 * whole GameInfo node in OnGameInfo, which fills the public properties and re-saves the cache.
 * Otherwise SetStoredConfigData copies the cached values into the properties. Reads finish on
 * Firebase task threads, and callers watch _getGameInfo, which each path that completes sets to
 * true.
 */
using Firebase;
using Firebase.Database;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using SimpleJSON;

public class FireBaseDatabaseManager : SingletonMonoBehaviour<FireBaseDatabaseManager>
{
    #region Variable.
    #region Firebase.

    /// <summary>
    /// Root database reference. It stays null if the device was offline at Init or until
    /// dependencies resolve. GetGameInfo and SetDeckData check for null before any remote access.
    /// </summary>
    private DatabaseReference _reference;

    /// <summary>
    /// Encrypted prefs key under which the serialized CConfigData cache is stored.
    /// </summary>
    private const string CONFIG_DATA = "CONFIG_DATA";

    /// <summary>
    /// Cached settings created or loaded by CheckConfigData; OnConfigData compares against its
    /// version and SetStoredConfigData reads from it.
    /// </summary>
    private CConfigData _configData;

    /// <summary>
    /// GameInfo holds every remote setting; CardDeck is the root under which SetDeckData writes
    /// played decks.
    /// </summary>
    private const string _gameInfo = "GameInfo";
    private const string _cardDeck = "CardDeck";

    // The node whose Version child holds the remote config version.
    private const string _dataVersion = "DataVersion";
    /// <summary>
    /// Platform prefixes for OS-specific children. Awake selects Aos, so paths read as
    /// "Aos/Version", "Aos/Notice" and so on.
    /// </summary>
    private const string _ios = "Ios";
    private const string _aos = "Aos";
    private const string _notice = "Notice";
    /// <summary>
    /// Key inside the notice JSON that gives how many Url_n and Link_n pairs follow.
    /// </summary>
    private const string _notiCount = "Count";
    private const string _version = "Version";
    private const string _marketUrl = "MarketUrl";
    private const string _shareCoin = "ShareCoin";
    private const string _facebookLike = "FacebookLikeCoin";

    private const string _focusAdmobDelay = "FocusAdmobDelay";
    private const string _focuseAdmobNewDelay = "FocusAdmobNewDelay";

    private const string _adsOrder = "AdsOrder";
    private const string _buildLevelCount = "BuildLevelCount";
    private const string _buildLevel = "BuildLevel";
    private const string _gameLevel = "GameLevel";

    private const string _freePoint = "FreePointTime";
    private const string _freePointValue = "FreePoint";

    private const string _dailyHint1 = "DailyHint1";
    private const string _dailyHint2 = "DailyHint2";
    private const string _dailyUndo1 = "DailyUndo1";
    private const string _dailyUndo2 = "DailyUndo2";
    private const string _dailyShuffle = "DailyShuffle";

    private const string _hint5 = "Hint5";
    private const string _hint25 = "Hint25";
    private const string _undo5 = "Undo5";
    private const string _undo25 = "Undo25";
    private const string _shuffle5 = "Shuffle5";
    private const string _shuffle25 = "Shuffle25";

    private const string _fullBannerCheck = "FullBannerCount";

    private const string _aPercent = "APercent";
    private const string _bPercent = "BPercent";
    private const string _cPercent = "CPercent";
    private const string _dPercent = "DPercent";

    private const string _oneCard = "OneCard";
    private const string _threeCard = "ThreeCard";

    private const string _saveDeck = "SaveDeck";

    private const string _completeOneCard = "CompleteOneCard";
    private const string _completeThreeCard = "CompleteThreeCard";
    private const string _winningBonus = "WinningBonus";

    private const string _balloonDelay = "BalloonDelay";
    private const string _balloonWait = "BalloonWait";

    private const string _dailyMission = "DailyMissionReward";
    private const string _winsInARow = "WinsInARowCount";
    private const string _winsInARowBias = "WinsInARowBias";
    private const string _dailyMissionFullBanner = "DailyMissionFullBanner";

    private const string _airPenguinBanner = "AirPenguinBanner";
    private const string _airPenguin = "AirPenguinUrl";
    #endregion

    #region Data.
    /// <summary>
    /// Shared builder for child paths; its length is reset to 0 before each path so earlier text
    /// does not leak into the next key.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Pending path-to-value writes sent by UpdateData. Entries accumulate across SetDeckData calls
    /// until ChildChanged clears them.
    /// </summary>
    private Dictionary<string, object> _updateData = new Dictionary<string, object>();

    /// <summary>
    /// Starts as unavailable and changes only through Init's dependency checks.
    /// </summary>
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    private string _os;

    private Action<object, bool> _action;
    /// <summary>
    /// Set once ChildChanged is subscribed, so OnDestroy unsubscribes only when _reference exists.
    /// </summary>
    private bool _isEventAdded;
    #endregion

    #region Check Data.
    /// <summary>
    /// Remote version parsed in OnConfigData; it is 0 before that.
    /// </summary>
    public int _configDataVersion { get; private set; }
    /// <summary>
    /// Completion flag. GetGameInfo clears it, and each finishing path sets it. OnConfigData and
    /// OnGameInfo return at once when it is already set.
    /// </summary>
    public bool _getGameInfo { get; private set; }
    public int _shareCoinCount { get; private set; }
    public int _facebookLikeCoin { get; private set; }
    // 무료 보상 시간.
    public int _freePointTime { get; private set; }
    // 무료 보상 값.
    public int _freePointCountValue { get; private set; }
    // Delay되는 시간. (초 단위)
    public int _focusAdmobDelayCount { get; private set; }
    // DelayNew되는 시간. (초 단위)
    public float _focusAdmobNewDelayCount { get; private set; }
    // 벌룬에서 Delay되는 시간. (초 단위)
    public float _balloonDelayValue { get; private set; }
    // 벌룬이 나오기전 기다리는 시간. (초 단위)
    public float _balloonWaitSec { get; private set; }

    public int _adsOrderIndex { get; private set; }

    public int _buildLevelCountIndex { get; private set; }
    /// <summary>
    /// Lists keyed from 0, filled by OnGameInfo from comma-separated BuildLevel children.
    /// </summary>
    public Dictionary<int, List<int>> _buildLevelData { get; private set; }

    /// <summary>
    /// Nine int arrays from GameLevel/1 to GameLevel/9, appended in order.
    /// </summary>
    public List<int[]> _gameLevelData { get; private set; }

    public int _dailyHint1Count { get; private set; }
    public int _dailyHint2Count { get; private set; }
    public int _dailyUndo1Count { get; private set; }
    public int _dailyUndo2Count { get; private set; }
    public int _dailyShuffleCount { get; private set; }

    public int _hint5Count { get; private set; }
    public int _hint25Count { get; private set; }
    public int _undo5Count { get; private set; }
    public int _undo25Count { get; private set; }
    public int _shuffle5Count { get; private set; }
    public int _shuffle25Count { get; private set; }

    public int _fullBannerCheckCount { get; private set; }

    public int _aPercentCount { get; private set; }
    public int _bPercentCount { get; private set; }
    public int _cPercentCount { get; private set; }
    public int _dPercentCount { get; private set; }

    public int _saveDeckCount { get; private set; }
    public int _completeOneCardCount { get; private set; }
    public int _completeThreeCardCount { get; private set; }
    public int _winningBonusCount { get; private set; }

    public int _dailyMissionRewardCount { get; private set; }
    public int _winsInARowRewardCount { get; private set; }
    public int _winsInARowBiasValue { get; private set; }
    public bool _isDailyMissionFullbanner { get; private set; }

    public bool _isAirPenguinBannerOn { get; private set; }
    public string _airPenguinUrl { get; private set; }
    #endregion
    #endregion

    #region Initialize.
    /// <summary>
    /// Creates the level collections here so OnGameInfo can add to them, and selects the Aos prefix
    /// used for every OS-specific path.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _os = _aos;

        _buildLevelData = new Dictionary<int, List<int>>();
        _gameLevelData = new List<int[]>();
    }

    /// <summary>
    /// Sets the defaults for every setting except the version and the level collections. When
    /// CheckConfigData finds no saved cache, these defaults are what it stores, so Init should run
    /// before GetGameInfo. Afterwards it starts Firebase if the device is online.
    /// </summary>
    public void Init()
    {
        _shareCoinCount = 100;
        _facebookLikeCoin = 1000;

        _focusAdmobDelayCount = 0;
        _focusAdmobNewDelayCount = 0.5f;

        _fullBannerCheckCount = 3;

        _freePointCountValue = 2000;
        _freePointTime = 30;

        _adsOrderIndex = 1;
        _buildLevelCountIndex = 6;

        _dailyHint1Count = 2;
        _dailyHint2Count = 1;
        _dailyUndo1Count = 2;
        _dailyUndo2Count = 1;
        _dailyShuffleCount = 2;

        _hint5Count = 5;
        _hint25Count = 25;
        _undo5Count = 5;
        _undo25Count = 25;
        _shuffle5Count = 5;
        _shuffle25Count = 25;

        _saveDeckCount = 0;

        _completeOneCardCount = 5;
        _completeThreeCardCount = 5;
        _winningBonusCount = 10;
        // 밸룬 딜레이 시간 (초 단위)
        _balloonDelayValue = 90f;
        // 밸룬 나오기 전 대기 시간 (초 단위)
        _balloonWaitSec = 15f;

        _aPercentCount = 70;
        _bPercentCount = 70;
        _cPercentCount = 70;
        _dPercentCount = 55;

        _dailyMissionRewardCount = 5;
        _winsInARowRewardCount = 10;
        _winsInARowBiasValue = 100;
        _isDailyMissionFullbanner = true;

        _isAirPenguinBannerOn = false;
        _airPenguinUrl = "https://play.google.com/store/apps/details?id=com.example.partnergame&referrer=utm_source%3DExampleGame%26utm_medium%3Dbanner";

        // Offline at start-up means _reference stays null. GetGameInfo then uses the cache, even
        // if the network comes back before Init is called again.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        // Sets the database URL used when running inside the Unity editor, before dependencies are
        // checked.
        Firebase.Unity.Editor.FirebaseEditorExtensions.SetEditorDatabaseUrl(Firebase.FirebaseApp.DefaultInstance, "https://YOUR_PROJECT_ID.firebaseio.com/");
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();

        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            // The continuation runs on a worker thread, so InitializeFirebase can finish after
            // Init has returned. GetGameInfo uses the cache until _reference is set.
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }

    /// <summary>
    /// Takes the root reference only if none is set yet, then subscribes to child changes under it.
    /// </summary>
    private void InitializeFirebase()
    {
        if (_reference == null)
        {
            _reference = FirebaseDatabase.DefaultInstance.RootReference;
        }
        _reference.ChildChanged += ChildChanged;
        _isEventAdded = true;
    }

    /// <summary>
    /// Any change under the root drops the pending writes, so the next UpdateData sends only
    /// entries queued afterwards.
    /// </summary>
    private void ChildChanged(object sender, ChildChangedEventArgs e)
    {
        _updateData.Clear();
    }

    /// <summary>
    /// Loads the settings. Offline, or before Firebase is set up, it uses the cache. Online, it
    /// compares the remote DataVersion with the cached one and reads GameInfo only when the remote
    /// version is newer. Callers poll _getGameInfo for completion.
    /// </summary>
    public void GetGameInfo()
    {
        // Cleared first so callers do not treat a new load as already finished, and so this
        // request's callbacks do not return early.
        _getGameInfo = false;

        if (Application.internetReachability == NetworkReachability.NotReachable || _reference == null)
        {
            // No update prompt is possible without a remote version; the cached values are applied
            // and completion is reported before returning.
            GameManager.Instance._isUpdate = false;
            CheckConfigData();
            SetStoredConfigData();
            _getGameInfo = true;

            return;
        }

        // The cache must be loaded before the async read, because OnConfigData compares the remote
        // version against _configData._dataVersion.
        CheckConfigData();

        // OnConfigData runs when this read completes.
        _reference.Child(_dataVersion).GetValueAsync().ContinueWith(OnConfigData);
    }

    /// <summary>
    /// If no cache key exists, builds a CConfigData from the manager's current values and saves it;
    /// otherwise it deserializes the saved one. Example: on a first launch after Init, it saves the
    /// defaults with version 0.
    /// </summary>
    private void CheckConfigData()
    {
        if (!EncryptedPlayerPrefs.HasKey(CONFIG_DATA))
        {
            _configData = new CConfigData();
            _configData.Init();

            string t_data = ConvertData.SaveData(_configData);
            EncryptedPlayerPrefs.SetString(CONFIG_DATA, t_data);
        }
        else
            _configData = (CConfigData)ConvertData.LoadData(EncryptedPlayerPrefs.GetString(CONFIG_DATA));
    }

    /// <summary>
    /// Decides between the cache and a full read. Example: cached version 3 with remote 4 reads
    /// GameInfo; remote 3 or lower applies the cache and finishes.
    /// </summary>
    private void OnConfigData(Task<DataSnapshot> task)
    {
        // A load already ended, for example by StopGetGameInfo, is left alone.
        if (_getGameInfo)
            return;

        // On a failed read the cached values are used and completion is reported.
        if (task.IsFaulted)
        {
            GameManager.Instance._isUpdate = false;
            SetStoredConfigData();
            _getGameInfo = true;
        }
        else
        {
            _configDataVersion = Convert.ToInt32(task.Result.Child(_version).Value.ToString());

            if (_configData._dataVersion < _configDataVersion)
            {
                _reference.Child(_gameInfo).GetValueAsync().ContinueWith(OnGameInfo);
            }
            else
            {
                GameManager.Instance._isUpdate = false;
                _getGameInfo = true;

                SetStoredConfigData();
            }
        }
    }

    /// <summary>
    /// Copies the cached values into GameManager's notice arrays, its market URL and the manager's
    /// properties. The level collections are taken by reference from the cache object.
    /// _focusAdmobDelayCount is not among the values copied.
    /// </summary>
    private void SetStoredConfigData()
    {
        // From the cache these notice arrays are the empty ones CConfigData.Init stored.
        GameManager.Instance._noticeUrl = _configData._noticeUrl;
        GameManager.Instance._noticeLink = _configData._noticeLink;
        GameManager.Instance._noticeIndex = _configData._noticeIndex;
        GameManager.Instance.SetMarketUrl(_configData._marketUrl);

        _shareCoinCount = _configData._shareCoinCount;
        _facebookLikeCoin = _configData._facebookLikeCoin;

        _focusAdmobNewDelayCount = _configData._focusAdmobNewDelayCount;

        _adsOrderIndex = _configData._adsOrderIndex;

        _buildLevelCountIndex = _configData._buildLevelCountIndex;
        _buildLevelData = _configData._buildLevelData;
        _gameLevelData = _configData._gameLevelData;

        _freePointTime = _configData._freePointTime;
        _freePointCountValue = _configData._freePointCountValue;

        _dailyHint1Count = _configData._dailyHint1Count;
        _dailyHint2Count = _configData._dailyHint2Count;
        _dailyUndo1Count = _configData._dailyUndo1Count;
        _dailyUndo2Count = _configData._dailyUndo2Count;
        _dailyShuffleCount = _configData._dailyShuffleCount;

        _hint5Count = _configData._hint5Count;
        _hint25Count = _configData._hint25Count;
        _undo5Count = _configData._undo5Count;
        _undo25Count = _configData._undo25Count;
        _shuffle5Count = _configData._shuffle5Count;
        _shuffle25Count = _configData._shuffle25Count;

        _fullBannerCheckCount = _configData._fullBannerCheckCount;

        _aPercentCount = _configData._aPercentCount;
        _bPercentCount = _configData._bPercentCount;
        _cPercentCount = _configData._cPercentCount;
        _dPercentCount = _configData._dPercentCount;

        _saveDeckCount = _configData._saveDeckCount;
        _completeOneCardCount = _configData._completeOneCardCount;
        _completeThreeCardCount = _configData._completeThreeCardCount;
        _winningBonusCount = _configData._winningBonusCount;

        _balloonDelayValue = _configData._balloonDelayValue;
        _balloonWaitSec = _configData._balloonWaitSec;

        _dailyMissionRewardCount = _configData._dailyMissionRewardCount;
        _winsInARowRewardCount = _configData._winsInARowRewardCount;
        _winsInARowBiasValue = _configData._winsInARowBiasValue;
        _isDailyMissionFullbanner = _configData._isDailyMissionFullbanner;

        _isAirPenguinBannerOn = _configData._isAirPenguinBannerOn;
        _airPenguinUrl = _configData._airPenguinUrl;
    }

    /// <summary>
    /// Ends loading from outside, once a GameInfo answer being read has been taken in. Late
    /// callbacks see _getGameInfo and return, and no notices or update prompt are shown.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void StopGetGameInfo()
    {
        // This method and OnGameInfo are both Synchronized on this instance. If OnGameInfo is
        // running, this waits for it to finish; then it clears the notices and the update flag
        // that were just set.
        _getGameInfo = true;

        GameManager.Instance._noticeIndex = new int[0];
        GameManager.Instance._isUpdate = false;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void OnGameInfo(Task<DataSnapshot> task)
    {
        if (_getGameInfo)
            return;

        if (task.IsFaulted)
        {
            // On failure the cached values are used; the flag is still set at the end of the
            // method.
            GameManager.Instance._isUpdate = false;
            SetStoredConfigData();
        }
        else
        {
            // Versions compare part by part as numbers, a missing part counting as 0, so "1.2.13"
            // is newer than "1.2.3" and "1.10" newer than "1.9.5".
            var t_versionArray = GameManager.Instance._gameVersion.Split('.');

            // Reads the remote app version from the OS-specific path, such as "Aos/Version".
            _sb.Length = 0;
            _sb.AppendFormat("{0}/{1}", _os, _version);
            var t_newVersionArray = task.Result.Child(_sb.ToString()).Value.ToString().Split('.');

            int t_compare = 0;
            for (int i = 0; t_compare == 0 && i < Math.Max(t_versionArray.Length, t_newVersionArray.Length); i++)
            {
                var t_nowVersion = i < t_versionArray.Length ? Convert.ToInt32(t_versionArray[i]) : 0;
                var t_remoteVersion = i < t_newVersionArray.Length ? Convert.ToInt32(t_newVersionArray[i]) : 0;
                t_compare = t_nowVersion.CompareTo(t_remoteVersion);
            }

            // Only a local version lower than the remote one raises the update flag; an equal or
            // higher one leaves _isUpdate unchanged.
            if (t_compare < 0)
            {
                GameManager.Instance._isUpdate = true;
            }

            // Notice.
            _sb.Length = 0;
            _sb.AppendFormat("{0}/{1}", _os, _notice);
            string jsondata = task.Result.Child(_sb.ToString()).GetRawJsonValue();

            var result = SimpleJSON.JSON.Parse(jsondata);
            // Example: a Count of 2 reads Url_1, Link_1, Url_2 and Link_2 and stores indices 1 and
            // 2.
            int _noticeCount = result[_notiCount].AsInt;

            GameManager.Instance._noticeUrl = new string[_noticeCount];
            GameManager.Instance._noticeLink = new string[_noticeCount];
            GameManager.Instance._noticeIndex = new int[_noticeCount];

            for (int i = 0; i < _noticeCount; i++)
            {
                GameManager.Instance._noticeUrl[i] = result[string.Format("Url_{0}", (i + 1))].Value;
                GameManager.Instance._noticeLink[i] = result[string.Format("Link_{0}", (i + 1))].Value;
                GameManager.Instance._noticeIndex[i] = i + 1;
            }

            // Market Url.
            GameManager.Instance.SetMarketUrl(task.Result.Child(string.Format("{0}/{1}", _os, _marketUrl)).Value.ToString());

            // ShareCoin.
            _shareCoinCount = Convert.ToInt32(task.Result.Child(_shareCoin).Value.ToString());

            // FaceBookLike.
            _facebookLikeCoin = Convert.ToInt32(task.Result.Child(_facebookLike).Value.ToString());

            // FocusAdmobDelay.
            _sb.Length = 0;
            _sb.AppendFormat("{0}/{1}", _os, _focusAdmobDelay);
            _focusAdmobDelayCount = Convert.ToInt32(task.Result.Child(_sb.ToString()).Value.ToString());

            // FocusAdmobNewDelay.
            _sb.Length = 0;
            _sb.AppendFormat("{0}/{1}", _os, _focuseAdmobNewDelay);
            // Float values are converted through GameManager.CultureNumeric rather than
            // Convert.ToInt32.
            _focusAdmobNewDelayCount = GameManager.CultureNumeric(task.Result.Child(_sb.ToString()).Value.ToString());

            // AdsOrder.
            _sb.Length = 0;
            _sb.AppendFormat("{0}/{1}", _os, _adsOrder);
            _adsOrderIndex = Convert.ToInt32(task.Result.Child(_sb.ToString()).Value.ToString());

            // BuildLevel.
            _buildLevelCountIndex = Convert.ToInt32(task.Result.Child(_buildLevelCount).Value.ToString());


            // Example: a count of 6 reads BuildLevel/0 to BuildLevel/5, and a value such as
            // "3,4,5" becomes the list 3, 4, 5 under that key.
            for (int i = 0; i < _buildLevelCountIndex; i++)
            {
                _buildLevelData.Add(i, new List<int>());

                _sb.Length = 0;
                _sb.AppendFormat("{0}/{1}", _buildLevel, i);

                var t_buildArray = task.Result.Child(_sb.ToString()).Value.ToString().Split(',');

                for (int j = 0; j < t_buildArray.Length; j++)
                    _buildLevelData[i].Add(Convert.ToInt32(t_buildArray[j]));
            }

            // Game Level.
            for (int i = 0; i < 9; i++)
            {
                // There are always nine GameLevel children, numbered from 1, so entry 0 of
                // _gameLevelData holds GameLevel/1.
                _sb.Length = 0;
                _sb.AppendFormat("{0}/{1}", _gameLevel, (i + 1));

                var t_gameArray = task.Result.Child(_sb.ToString()).Value.ToString().Split(',');
                var t_intArray = new int[t_gameArray.Length];

                for (int j = 0; j < t_gameArray.Length; j++)
                    t_intArray[j] = Convert.ToInt32(t_gameArray[j]);

                _gameLevelData.Add(t_intArray);
            }

            // FreePoint.
            _freePointTime = Convert.ToInt32(task.Result.Child(_freePoint).Value.ToString());
            _freePointCountValue = Convert.ToInt32(task.Result.Child(_freePointValue).Value.ToString());

            // DailyBonus.
            _dailyHint1Count = Convert.ToInt32(task.Result.Child(_dailyHint1).Value.ToString());
            _dailyHint2Count = Convert.ToInt32(task.Result.Child(_dailyHint2).Value.ToString());
            _dailyUndo1Count = Convert.ToInt32(task.Result.Child(_dailyUndo1).Value.ToString());
            _dailyUndo2Count = Convert.ToInt32(task.Result.Child(_dailyUndo2).Value.ToString());
            _dailyShuffleCount = Convert.ToInt32(task.Result.Child(_dailyShuffle).Value.ToString());

            // Reward Shop.
            _hint5Count = Convert.ToInt32(task.Result.Child(_hint5).Value.ToString());
            _hint25Count = Convert.ToInt32(task.Result.Child(_hint25).Value.ToString());
            _undo5Count = Convert.ToInt32(task.Result.Child(_undo5).Value.ToString());
            _undo25Count = Convert.ToInt32(task.Result.Child(_undo25).Value.ToString());
            _shuffle5Count = Convert.ToInt32(task.Result.Child(_shuffle5).Value.ToString());
            _shuffle25Count = Convert.ToInt32(task.Result.Child(_shuffle25).Value.ToString());

            // Full Banner Count.
            _fullBannerCheckCount = Convert.ToInt32(task.Result.Child(string.Format("{0}/{1}", _os, _fullBannerCheck)).Value.ToString());

            // Card Open Value.
            _aPercentCount = Convert.ToInt32(task.Result.Child(_aPercent).Value.ToString());
            _bPercentCount = Convert.ToInt32(task.Result.Child(_bPercent).Value.ToString());
            _cPercentCount = Convert.ToInt32(task.Result.Child(_cPercent).Value.ToString());
            _dPercentCount = Convert.ToInt32(task.Result.Child(_dPercent).Value.ToString());

            // SaveDeck.
            _saveDeckCount = Convert.ToInt32(task.Result.Child(_saveDeck).Value.ToString());

            // Complete Reward.
            _completeOneCardCount = Convert.ToInt32(task.Result.Child(_completeOneCard).Value.ToString());
            _completeThreeCardCount = Convert.ToInt32(task.Result.Child(_completeThreeCard).Value.ToString());

            // Winning Bonus.
            _winningBonusCount = Convert.ToInt32(task.Result.Child(_winningBonus).Value.ToString());

            // Balloon Delay Time.
            _balloonDelayValue = GameManager.CultureNumeric(task.Result.Child(_balloonDelay).Value.ToString());
            _balloonWaitSec = GameManager.CultureNumeric(task.Result.Child(_balloonWait).Value.ToString());

            _dailyMissionRewardCount = Convert.ToInt32(task.Result.Child(_dailyMission).Value.ToString());

            _winsInARowRewardCount = Convert.ToInt32(task.Result.Child(_winsInARow).Value.ToString());
            _winsInARowBiasValue = Convert.ToInt32(task.Result.Child(_winsInARowBias).Value.ToString());

            // A value of 0 clears the daily-mission full-banner flag; any other value leaves the
            // flag as it was.
            if (Convert.ToInt32(task.Result.Child(_dailyMissionFullBanner).Value.ToString()) == 0)
                _isDailyMissionFullbanner = false;

            // 에어펭귄.
            _isAirPenguinBannerOn = Convert.ToInt32(task.Result.Child(_airPenguinBanner).Value.ToString()) != 0;
            // The banner is turned on by any nonzero value; its URL comes from the OS-specific
            // path.
            _airPenguinUrl = task.Result.Child(string.Format("{0}/{1}", _os, _airPenguin)).Value.ToString();

            // Init copies the values just parsed, including _configDataVersion, into the cache
            // object. The notice arrays are saved empty.
            _configData.Init();
            string t_data = ConvertData.SaveData(_configData);
            EncryptedPlayerPrefs.SetString(CONFIG_DATA, t_data);
        }

        // Set after both success and failure, so callers see completion once this callback
        // returns.
        _getGameInfo = true;
    }
    #endregion

    #region Set.
    /// <summary>
    /// Queues the deck string under CardDeck, then OneCard or ThreeCard, then the UTC date as year
    /// plus two-digit month and day, then the time as six digits. Example: 09:05:03 becomes
    /// "090503". Other game kinds queue nothing, but pending entries are still sent. It returns
    /// quietly when offline or before Firebase is ready.
    /// </summary>
    public void SetDeckData(string value)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if (_reference == null)
            return;

        DateTime t_time = GameManager.Instance.GetUtcTime();

        switch (StageManager.Instance._gameKind)
        {
            case GAME_KIND.ONE:
                _updateData[string.Format("{0}/{1}/{2}/{3}", _cardDeck, _oneCard, string.Format("{0}{1:00}{2:00}", t_time.Year, t_time.Month, t_time.Day), string.Format("{0:00}{1:00}{2:00}", t_time.Hour, t_time.Minute, t_time.Second))] = value;
                break;

            case GAME_KIND.THREE:
                _updateData[string.Format("{0}/{1}/{2}/{3}", _cardDeck, _threeCard, string.Format("{0}{1:00}{2:00}", t_time.Year, t_time.Month, t_time.Day), string.Format("{0:00}{1:00}{2:00}", t_time.Hour, t_time.Minute, t_time.Second))] = value;
                break;
        }

        UpdateData();
    }

    /// <summary>
    /// Sends every pending entry in one multi-path update; the returned task is not awaited.
    /// </summary>
    private void UpdateData()
    {
        _reference.UpdateChildrenAsync(_updateData);
    }
    #endregion

    #region Deinitialize.
    /// <summary>
    /// Unsubscribes only when InitializeFirebase subscribed, since _reference may otherwise be
    /// null.
    /// </summary>
    protected override void OnDestroy ()
    {
        if (_isEventAdded)
            _reference.ChildChanged -= ChildChanged;

        base.OnDestroy ();
    }
    #endregion
}
