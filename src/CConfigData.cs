/*
 * Serializable snapshot of the remote game settings, which FireBaseDatabaseManager saves in
 * encrypted prefs and reloads when offline, when a read fails, or when the remote version is not
 * newer. Init fills it by copying the manager's current property values and GameManager's market
 * URL. It must therefore run only after those values are final, either the defaults from the
 * manager's Init or the values just parsed in OnGameInfo. The notice arrays are reset to empty on
 * every Init.
 */
using System.Collections.Generic;

[System.Serializable]
public class CConfigData
{
    #region Variable.
    /// <summary>
    /// Version of the settings held here; the manager reads the whole GameInfo node only when the
    /// remote DataVersion is higher than this.
    /// </summary>
    public int _dataVersion;

    public int _shareCoinCount;
    public int _facebookLikeCoin;

    /// <summary>
    /// Delay values for ad focus handling, copied as they stand from the manager; the new delay is
    /// a float, the older one an int.
    /// </summary>
    public int _focusAdmobDelayCount;
    public float _focusAdmobNewDelayCount;

    public int _fullBannerCheckCount;

    /// <summary>
    /// Free reward amount and its time; the manager's defaults are 2000 and 30.
    /// </summary>
    public int _freePointCountValue;
    public int _freePointTime;

    public int _adsOrderIndex;

    public int _buildLevelCountIndex;

    /// <summary>
    /// Daily bonus counts; the manager's defaults are 2, 1, 2, 1 and 2 in this order.
    /// </summary>
    public int _dailyHint1Count;
    public int _dailyHint2Count;
    public int _dailyUndo1Count;
    public int _dailyUndo2Count;
    public int _dailyShuffleCount;

    public int _hint5Count;
    public int _hint25Count;
    public int _undo5Count;
    public int _undo25Count;
    public int _shuffle5Count;
    public int _shuffle25Count;

    public int _saveDeckCount;
    public int _completeOneCardCount;
    public int _completeThreeCardCount;
    public int _winningBonusCount;

    public float _balloonDelayValue;
    public float _balloonWaitSec;

    /// <summary>
    /// Four percentage values read from APercent to DPercent; the manager's defaults are 70, 70, 70
    /// and 55.
    /// </summary>
    public int _aPercentCount;
    public int _bPercentCount;
    public int _cPercentCount;
    public int _dPercentCount;

    public int _dailyMissionRewardCount;
    public int _winsInARowRewardCount;
    public int _winsInARowBiasValue;
    /// <summary>
    /// False only when the remote value is 0 or an earlier snapshot held false.
    /// </summary>
    public bool _isDailyMissionFullbanner;

    public bool _isAirPenguinBannerOn;
    public string _airPenguinUrl;

    /// <summary>
    /// Build level lists keyed 0 to _buildLevelCountIndex − 1. Init assigns the manager's
    /// collection by reference, so both point at the same object until this snapshot is serialized.
    /// </summary>
    public Dictionary<int, List<int>> _buildLevelData;
    /// <summary>
    /// One int array per GameLevel child 1 to 9; index 0 holds level 1.
    /// </summary>
    public List<int[]> _gameLevelData;

    /// <summary>
    /// Init stores these notice arrays empty, so settings restored from the cache never show
    /// notices.
    /// </summary>
    public string[] _noticeUrl;
    public string[] _noticeLink;
    public int[] _noticeIndex;
    public string _marketUrl;
    #endregion

    #region Public Method.
    /// <summary>
    /// Overwrites every field from the live settings. Example: on a first launch with no cache,
    /// this runs after the manager's Init, so _shareCoinCount becomes 100 and _dataVersion becomes
    /// 0.
    /// </summary>
    public void Init()
    {
        // _configDataVersion is 0 until OnConfigData reads the remote value, so a snapshot taken
        // earlier stores 0, and any positive remote version triggers a full read.
        _dataVersion = FireBaseDatabaseManager.Instance._configDataVersion;

        _shareCoinCount = FireBaseDatabaseManager.Instance._shareCoinCount;
        _facebookLikeCoin = FireBaseDatabaseManager.Instance._facebookLikeCoin;

        _focusAdmobDelayCount = FireBaseDatabaseManager.Instance._focusAdmobDelayCount;
        _focusAdmobNewDelayCount = FireBaseDatabaseManager.Instance._focusAdmobNewDelayCount;

        _fullBannerCheckCount = FireBaseDatabaseManager.Instance._fullBannerCheckCount;

        _freePointCountValue = FireBaseDatabaseManager.Instance._freePointCountValue;
        _freePointTime = FireBaseDatabaseManager.Instance._freePointTime;

        _adsOrderIndex = FireBaseDatabaseManager.Instance._adsOrderIndex;

        _buildLevelCountIndex = FireBaseDatabaseManager.Instance._buildLevelCountIndex;

        _dailyHint1Count = FireBaseDatabaseManager.Instance._dailyHint1Count;
        _dailyHint2Count = FireBaseDatabaseManager.Instance._dailyHint2Count;
        _dailyUndo1Count = FireBaseDatabaseManager.Instance._dailyUndo1Count;
        _dailyUndo2Count = FireBaseDatabaseManager.Instance._dailyUndo2Count;
        _dailyShuffleCount = FireBaseDatabaseManager.Instance._dailyShuffleCount;

        _hint5Count = FireBaseDatabaseManager.Instance._hint5Count;
        _hint25Count = FireBaseDatabaseManager.Instance._hint25Count;
        _undo5Count = FireBaseDatabaseManager.Instance._undo5Count;
        _undo25Count = FireBaseDatabaseManager.Instance._undo25Count;
        _shuffle5Count = FireBaseDatabaseManager.Instance._shuffle5Count;
        _shuffle25Count = FireBaseDatabaseManager.Instance._shuffle25Count;

        _saveDeckCount = FireBaseDatabaseManager.Instance._saveDeckCount;
        _completeOneCardCount = FireBaseDatabaseManager.Instance._completeOneCardCount;
        _completeThreeCardCount = FireBaseDatabaseManager.Instance._completeThreeCardCount;
        _winningBonusCount = FireBaseDatabaseManager.Instance._winningBonusCount;

        _balloonDelayValue = FireBaseDatabaseManager.Instance._balloonDelayValue;
        _balloonWaitSec = FireBaseDatabaseManager.Instance._balloonWaitSec;

        _aPercentCount = FireBaseDatabaseManager.Instance._aPercentCount;
        _bPercentCount = FireBaseDatabaseManager.Instance._bPercentCount;
        _cPercentCount = FireBaseDatabaseManager.Instance._cPercentCount;
        _dPercentCount = FireBaseDatabaseManager.Instance._dPercentCount;

        _dailyMissionRewardCount = FireBaseDatabaseManager.Instance._dailyMissionRewardCount;
        _winsInARowRewardCount = FireBaseDatabaseManager.Instance._winsInARowRewardCount;
        _winsInARowBiasValue = FireBaseDatabaseManager.Instance._winsInARowBiasValue;
        _isDailyMissionFullbanner = FireBaseDatabaseManager.Instance._isDailyMissionFullbanner;

        _isAirPenguinBannerOn = FireBaseDatabaseManager.Instance._isAirPenguinBannerOn;
        _airPenguinUrl = FireBaseDatabaseManager.Instance._airPenguinUrl;

        _buildLevelData = FireBaseDatabaseManager.Instance._buildLevelData;
        _gameLevelData = FireBaseDatabaseManager.Instance._gameLevelData;

        _noticeUrl = new string[0];
        _noticeLink = new string[0];
        _noticeIndex = new int[0];
        // Taken from GameManager, not from the manager, so it holds whatever market URL
        // GameManager has at the moment Init is called.
        _marketUrl = GameManager.Instance._marketUrl;
    }
    #endregion
}
