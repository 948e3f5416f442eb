/*
 * Holds the player's saved progress as properties with private setters, so every change goes
 * through the Set methods: age and points, best score, item counts, purchases and the
 * daily-mission state. Most setters overwrite a value, but the three item setters add to it. The
 * daily missions keep four goal flags, each with its own progress counter, plus the mission level,
 * the next draw time, a streak point and whether the reward was taken. InitDailyMisstion clears
 * the goals, the progress and the reward flag together.
 */
using System;

/// <summary>
/// The player's progress, saved through ConvertData under GameManager.FILENAME.
/// </summary>
[Serializable]
public class CPlayData
{
    #region Variable.
    public GAME_KIND _gameKind { get; private set; }
    public AGE_KIND _ageKind { get; private set; }
    public int _agePoint { get; private set; }
    public int _bestScore { get; private set; }
    public int _winningStreakPoint { get; private set; }

    public int _hintItem { get; private set; }
    public int _undoItem { get; private set; }
    public int _shuffleItem { get; private set; }

    // Purchases; nothing in the game's own code grants them.
    public bool _isNoBanner { get; private set; }
    public bool _isCardSwitchItem { get; private set; }

    public bool _isAirPenguinBanner { get; private set; }

    #region Daily Mission.
    public int _dailyMissionLevel { get; private set; }
    // Ticks of the moment after which new goals are drawn.
    public long _dailyMissionTime { get; private set; }

    /// <summary>
    /// The four flags follow DAILY_MISSION's order (point, continue win, time attack, wins in a
    /// row), and each has its current counter below.
    /// </summary>
    public bool _dailyPoint { get; private set; }
    public bool _dailyContinueWin { get; private set; }
    public bool _dailyTimeAttack { get; private set; }
    public bool _dailyWinsInARow { get; private set; }

    public int _currentDailyPoint { get; private set; }
    public int _currentDailyContinueWin { get; private set; }
    public int _currentDailyTimeAttack { get; private set; }
    public int _currentDailyWinsInARow { get; private set; }

    public int _dailyMissionWinningStreakPoint { get; private set; }
    /// <summary>
    /// InitDailyMisstion clears this along with the goals, so the reward for the next set of goals
    /// can be taken again.
    /// </summary>
    public bool _isGetRewardDailyMission { get; private set; }
    #endregion
    #endregion

    #region Set.
    public void SetGameKind(GAME_KIND kind) { _gameKind = kind; }
    public void SetAgeKind(AGE_KIND kind) { _ageKind = kind; }
    public void SetAgePoint(int point) { _agePoint = point; }
    public void SetBestScore(int point) { _bestScore = point; }
    public void InitWinningStreak() { _winningStreakPoint = 0; }

    // The item setters add to what the player has.
    public void SetHintItem(int count) { _hintItem += count; }
    /// <summary>
    /// As with SetHintItem, a negative count takes items away: with 3 undos, SetUndoItem(-1) leaves
    /// 2.
    /// </summary>
    public void SetUndoItem(int count) { _undoItem += count; }
    public void SetShuffleItem(int count) { _shuffleItem += count; }

    public void SetAirPenguinBanner(bool value) { _isAirPenguinBanner = value; }

    public void SetDailyMissionLevel(int level) { _dailyMissionLevel = level; }
    public void SetDailyMissionTime(long ticks) { _dailyMissionTime = ticks; }

    public void SetDailyPoint(bool value) { _dailyPoint = value; }
    public void SetDailyContinueWin(bool value) { _dailyContinueWin = value; }
    public void SetDailyTimeAttack(bool value) { _dailyTimeAttack = value; }
    public void SetDailyWinsInARow(bool value) { _dailyWinsInARow = value; }

    public void SetCurrentDailyPoint(int value) { _currentDailyPoint = value; }
    public void SetCurrentDailyContinueWin(int value) { _currentDailyContinueWin = value; }
    public void SetCurrentDailyTimeAttack(int value) { _currentDailyTimeAttack = value; }
    public void SetCurrentDailyWinsInARow(int value) { _currentDailyWinsInARow = value; }

    public void SetDailyWiningStreakPoint(int point) { _dailyMissionWinningStreakPoint = point; }
    public void SetGetRewardDailyMission(bool value) { _isGetRewardDailyMission = value; }

    /// <summary>
    /// Clears the four goals, their progress and the reward taken, before a new day's draw.
    /// </summary>
    public void InitDailyMisstion()
    {
        // The mission level, the draw time and _dailyMissionWinningStreakPoint are left untouched,
        // so a new day's goals keep the player's mission level.
        _dailyPoint = _dailyContinueWin = _dailyTimeAttack = _dailyWinsInARow = false;
        _currentDailyPoint = _currentDailyContinueWin = _currentDailyTimeAttack = _currentDailyWinsInARow = 0;
        _isGetRewardDailyMission = false;
    }
    #endregion
}
