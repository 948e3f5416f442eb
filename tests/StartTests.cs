/*
 * Starts the scene with a remote daily mission reward of 9 and checks that the reward is read,
 * that the daily mission popup opens with three title lines, and that the stage is in POPUP
 * status.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingTheSceneReadsTheRemoteSettingsAndOpensTheDailyMissions()
    {
        var root = Play.Start(Play.Database(db => db["GameInfo"]["DailyMissionReward"] = 9));

        Assert.Equal(9, FireBaseDatabaseManager.Instance._dailyMissionRewardCount);
        string screen = Scene.Screen(root);
        Assert.Contains("== DailyMissionPopup ==", screen);
        Assert.Equal(3, screen.Split('\n').Count(line => line.StartsWith("Title")));
        Assert.Equal(GAME_STATUS.POPUP, StageManager.Instance._gameStatus);
    }
}
