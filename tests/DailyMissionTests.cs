/*
 * Checks the daily mission popup: the goals drawn and their targets by age, the count of goals
 * met, unlocking and claiming the reward, keeping the claim across a reload, and when the popup
 * opens again on the same day or a new one. Progress comes from RefreshDailyMissionValue with a
 * score and a time in seconds. Results are read from the singletons' fields and from the text that
 * Scene.Screen draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyMissionTests
{
    static CPlayData Data => GameManager.Instance._playData;
    static UIDailyMission Mission => UIDailyMission.Instance;
    static GAME_STATUS Status => StageManager.Instance._gameStatus;
    /// <summary>
    /// GameObject.Find sees only active objects, so a hidden popup or button counts as not shown.
    /// </summary>
    static bool Shown(string name) => null != GameObject.Find(name);
    static void Click(string name) => GameObject.Find(name).SendMessage("OnClick");

    // The rows shown are the three drawn kinds, in kind order, with these targets.
    static void AssertRows(GameObject root, int points, int games, int minutes, int streak)
    {
        // Kinds that were not drawn give null and are dropped, and the rest are numbered in order.
        // For example, if games, time attack and streak are drawn, they appear as Title0 "Play 3
        // games", Title1 "Win 3 games within 10 minutes each" and Title2 "Win 2 games in a row".
        var rows = new[] {
            Data._dailyPoint ? $"Score {points:#,##0} points" : null,
            Data._dailyContinueWin ? $"Play {games} games" : null,
            Data._dailyTimeAttack ? $"Win 3 games within {minutes} minutes each" : null,
            Data._dailyWinsInARow ? $"Win {streak} games in a row" : null,
        }.Where(t => null != t).Select((t, i) => $"Title{i}: {t}");
        string screen = Scene.Screen(root);
        Assert.Equal(rows, screen.Split('\n').Where(l => l.StartsWith("Title")));
        Assert.All(screen.Split('\n').Where(l => l.StartsWith("Points")), l => Assert.Matches(@"^Points\d: 0 / ", l));
        Assert.Contains("MissionCount: 0/3", screen);
    }

    [Fact]
    public void MeetingTheThreeGoalsUnlocksTheRewardThatAddsItemsAndIsSaved()
    {
        var log = new List<string>();
        LogCallback onLog = (condition, stackTrace, type) => log.Add(condition);
        Application.logMessageReceived += onLog;
        string db = Play.Database();
        var root = Play.Start(db);

        Assert.True(Shown("DailyMissionPopup"));
        // These are the starting age's targets: 1000 points, 3 games, 10 minutes and a streak of
        // 2.
        AssertRows(root, 1000, 3, 10, 2);
        // Any draw holds the games or the time-attack goal, met only by the third game.
        Data.SetDailyWiningStreakPoint(2);
        // Each call is one game of 5000 points in 60 seconds, within every target above. The lock
        // must stay on before each call, so nothing unlocks until all three are met.
        for (int i = 0; i < 3; ++i)
        {
            Assert.False(Shown("MissionRewardButton"));
            Assert.True(Mission._lockSpr.enabled);
            Mission.RefreshDailyMissionValue(5000, 60f);
        }
        Assert.Contains("MissionCount: 3/3", Scene.Screen(root));
        Assert.False(Mission._lockSpr.enabled);

        Click("MissionRewardButton");
        string screen = Scene.Screen(root);
        Assert.DoesNotContain("== DailyMissionPopup ==", screen);
        Assert.Contains("== RewardPopup ==", screen);
        Assert.Contains("HintReward: X 7", screen);
        Click("RewardButton");

        Assert.Equal(new[] { 7, 7, 7 }, new[] { Data._hintItem, Data._undoItem, Data._shuffleItem });
        Assert.True(Data._isGetRewardDailyMission);
        screen = Scene.Screen(root);
        Assert.Contains("Hint: 7\nUndo: 7\nShuffle: 7\n", screen);
        Assert.DoesNotContain("[MissionIcon]", screen);
        Assert.DoesNotContain("Popup ==", screen);
        Assert.Equal(GAME_STATUS.PLAY, Status);
        Assert.Contains("Adjust: event dailymission-token", log);
        // The handler is on a static event and is removed so that it does not keep collecting
        // messages in later tests.
        Application.logMessageReceived -= onLog;
        // Locked after the claim.
        Mission.RefreshDailyMissionValue(5000, 60f);
        Assert.True(Mission._lockSpr.enabled);
        Assert.False(Mission._getBtn.gameObject.activeSelf);

        // The same database file is reused, and fresh: false keeps PlayerPrefs, so the items and
        // the claim load back from what was saved.
        root = Play.Start(db, fresh: false);
        Assert.Equal(7, Data._hintItem);
        Assert.True(Data._isGetRewardDailyMission);
        Assert.Contains("Shuffle: 7", Scene.Screen(root));
        Assert.False(Shown("DailyMissionPopup"));
        // A new day's goals can be claimed again.
        Data.SetDailyMissionTime(DateTime.Now.AddDays(-1).Ticks);
        // With the stored mission time moved a day back, ScriptOpen treats this as a new day and
        // draws new goals.
        Mission.ScriptOpen();
        for (int i = 0; i < 3; ++i)
            Mission.RefreshDailyMissionValue(5000, 60f);
        Assert.True(Shown("MissionRewardButton"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ANewDayDrawsNewGoalsAndTheSameDayOpensOnlyForAnUnclaimedReward()
    {
        var root = Play.Start(offline: true);
        Assert.Equal(GAME_STATUS.POPUP, Status);
        Click("MissionCloseButton");
        Assert.False(Shown("DailyMissionPopup"));
        Assert.Equal(GAME_STATUS.PLAY, Status);
        // One game meets only part of the goals, so on the same day ScriptOpen leaves the popup
        // closed.
        Mission.RefreshDailyMissionValue(5000, 60f);
        Mission.ScriptOpen();
        Assert.False(Shown("DailyMissionPopup"));

        // New days at the iron age (destparam3), until the time-attack goal is drawn.
        Data.SetAgeKind(AGE_KIND.IRON);
        // This runs at least once and at most 60 times. It stops once a drawn day holds the
        // time-attack goal, and each pass checks the iron age's targets: 2000 points, 4 games, 8
        // minutes and a streak of 3.
        for (int i = 0; i < 60 && (i == 0 || !Data._dailyTimeAttack); ++i)
        {
            // Progress is added before each new day, so the zero counts that AssertRows checks
            // show that a new day resets it.
            Mission.RefreshDailyMissionValue(5000, 60f);
            Data.SetDailyMissionTime(DateTime.Now.AddDays(-1).Ticks);
            Mission.ScriptOpen();
            Assert.True(Shown("DailyMissionPopup"));
            AssertRows(root, 2000, 4, 8, 3);
            Click("MissionCloseButton");
        }
        Assert.Equal(0, Data._currentDailyTimeAttack);
        // 481 seconds is one second over the 8-minute limit and is not counted, while exactly 480
        // is, so the limit is inclusive.
        Mission.RefreshDailyMissionValue(0, 8 * 60 + 1);
        Assert.Equal(0, Data._currentDailyTimeAttack);
        Mission.RefreshDailyMissionValue(0, 8 * 60);
        Assert.Equal(1, Data._currentDailyTimeAttack);

        // Met on the same day and not claimed: ScriptOpen opens it; the back key closes it.
        Data.SetDailyWiningStreakPoint(3);
        for (int i = 0; i < 4; ++i)
            Mission.RefreshDailyMissionValue(5000, 60f);
        Mission.ScriptOpen();
        Assert.True(Shown("DailyMissionPopup"));
        Assert.Equal(GAME_STATUS.POPUP, Status);
        // The key is seen only by the next frame, since Frame clears pressed keys at its end.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(Shown("DailyMissionPopup"));
        Assert.Equal(GAME_STATUS.PLAY, Status);
        Click("MissionIcon");
        Assert.True(Shown("MissionRewardButton"));
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void TheWinsInARowRewardShowsTheStreakAndGrantsItsCount()
    {
        var root = Play.Start(Play.Database());
        Click("MissionCloseButton");
        typeof(CPlayData).GetProperty("_winningStreakPoint").SetValue(Data, 5);

        UIReward.Instance.Open(REWARD_KIND.WINS_IN_A_ROWS);
        string screen = Scene.Screen(root);
        Assert.Contains("RewardTitle: 5 wins in a row!", screen);
        Assert.Contains("UndoReward: X 12", screen);
        Click("RewardButton");

        Assert.Equal(new[] { 12, 12, 12 }, new[] { Data._hintItem, Data._undoItem, Data._shuffleItem });
        // The streak reward grants 12 of each item but leaves the daily claim flag unset.
        Assert.False(Data._isGetRewardDailyMission);
        Assert.Contains("Hint: 12\nUndo: 12\nShuffle: 12\n", Scene.Screen(root));
        Assert.Equal(GAME_STATUS.PLAY, Status);
        Assert.Empty(Play.Errors);
    }
}
