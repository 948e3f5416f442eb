/*
 * Checks how FireBaseDatabaseManager reads remote settings from the database seeded by
 * Play.Database, when it keeps or replaces the encrypted CONFIG_DATA cache, and how deals are
 * written back. Private fields are reached by reflection: the manager's _reference and, through
 * it, the database's Problem field, which a test sets to make reads fail. The Answers scheduler
 * lets a test run each pending database callback by hand, which fixes the order of the version
 * read, the GameInfo read and StopGetGameInfo. Offline runs are switched with the UNITY_OFFLINE
 * environment variable or with the offline flag of Play.Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Database;
using Xunit;

public class RemoteSettingsTests
{
    static FireBaseDatabaseManager M => FireBaseDatabaseManager.Instance;
    static GameManager G => GameManager.Instance;

    /// <summary>
    /// Reads the cached config the way it is stored: an encrypted player pref decoded by
    /// ConvertData.
    /// </summary>
    static CConfigData Cache() => (CConfigData)ConvertData.LoadData(EncryptedPlayerPrefs.GetString("CONFIG_DATA"));

    /// <summary>
    /// The field is private, so it is read by reflection, and renaming _reference breaks every test
    /// that uses it.
    /// </summary>
    static DatabaseReference Reference() =>
        (DatabaseReference)typeof(FireBaseDatabaseManager).GetField("_reference", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(M);

    /// <summary>
    /// Changes only the daily mission reward, so that single value shows whether the cache or the
    /// database won.
    /// </summary>
    static string Db(int reward) => Play.Database(db => db["GameInfo"]["DailyMissionReward"] = reward);

    [Fact]
    public void ANewerRemoteVersionIsReadIntoTheFieldsTheNoticesAndTheCache()
    {
        Play.Start(Play.Database());

        Assert.Equal(7, M._dailyMissionRewardCount);
        Assert.Equal(60.5f, M._balloonDelayValue);
        Assert.Equal(new[] { 2000, 4000, 6500 }, M._buildLevelData[5]);
        Assert.Equal(new[] { 26, 52, 78 }, M._gameLevelData[8]);
        Assert.True(G._isUpdate);
        Assert.Equal(new[] { "https://example.com/notice/1.png" }, G._noticeUrl);
        Assert.Equal(new[] { "https://example.com/notice/1" }, G._noticeLink);
        Assert.Equal(new[] { 1 }, G._noticeIndex);
        Assert.Equal("market://details?id=com.example.solitaire", G._marketUrl);
        // The cache records version 3, the version of the seeded database it was filled from.
        Assert.Equal(3, Cache()._dataVersion);
        Assert.Equal(7, Cache()._dailyMissionRewardCount);
    }

    [Fact]
    public void TheCacheIsKeptForTheSameVersionAndRestoredOffline()
    {
        Play.Start(offline: true);
        Assert.Equal(5, M._dailyMissionRewardCount);
        Assert.Equal(5, Cache()._dailyMissionRewardCount);

        // The first online start reads 9. The next start at the same version keeps the cached 9
        // and ignores the database's 4. The offline start after that restores the cached values
        // and sets no update flag.
        Play.Start(Db(9), fresh: false);
        Assert.Equal(9, M._dailyMissionRewardCount);

        Play.Start(Db(4), fresh: false);
        Assert.Equal(9, M._dailyMissionRewardCount);
        Assert.Equal(new[] { 300, 700, 1200 }, M._buildLevelData[0]);

        Play.Start(offline: true, fresh: false);
        Assert.Equal(9, M._dailyMissionRewardCount);
        Assert.Equal(new[] { 300, 700, 1200 }, M._buildLevelData[0]);
        Assert.False(G._isUpdate);
    }

    /// <summary>
    /// Against an installed 1.2.3, an equal or shorter remote version is not an update, but 1.10
    /// is. The parts therefore compare as numbers (10 &gt; 2), not as text, where "1.10" would sort
    /// before "1.2.3".
    /// </summary>
    [Theory]
    [InlineData("1.2.3", false)]
    [InlineData("1.2", false)]
    [InlineData("1.10", true)]
    public void TheGameIsOutOfDateOnlyAgainstANewerVersion(string remote, bool update)
    {
        Play.Start(Play.Database(db => db["GameInfo"]["Aos"]["Version"] = remote));

        Assert.Equal(update, G._isUpdate);
    }

    [Fact]
    public void TheCachedSettingsHoldWhenTheDatabaseCannotBeRead()
    {
        Play.Start(Play.Database());
        // The stored version is raised to 4, and after Init alone the reward reads 5 rather than
        // the 7 loaded at start.
        Reference().UpdateChildrenAsync(new Dictionary<string, object> { ["DataVersion/Version"] = 4 });
        M.Init();
        Assert.Equal(5, M._dailyMissionRewardCount);

        var answers = new Answers();
        // Started on the Answers scheduler, so each database callback waits until Next runs it.
        Task.Factory.StartNew(M.GetGameInfo, CancellationToken.None, TaskCreationOptions.None, answers);
        answers.Next(); // asks for the version
        var database = typeof(DatabaseReference).GetField("_database", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Reference());
        // Sets the database's private Problem field so that the next read fails.
        typeof(FirebaseDatabase).GetField("Problem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(database, "the network is gone");
        answers.Next(); // the version is newer: asks for GameInfo, which fails
        answers.Next();
        // Even after the failed GameInfo read, the done flag is set and the reward is back at 7.
        Assert.True(M._getGameInfo);
        Assert.Equal(7, M._dailyMissionRewardCount);

        // Offline when Firebase would be set up, online again when the settings are asked for.
        Play.Start(Play.Database(), offline: true, fresh: false);
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
        M.GetGameInfo();
        Assert.True(M._getGameInfo);
        // The outcome matches the failed read: the done flag is set and the reward is 7.
        Assert.Equal(7, M._dailyMissionRewardCount);
    }

    [Fact]
    public void RemoteFractionsReadTheSameInAnyCulture()
    {
        // Both the default for new threads and the current culture are switched, so code on other
        // threads also sees a comma decimal separator; finally restores both even if the start
        // throws.
        var (culture, current) = (CultureInfo.DefaultThreadCurrentCulture, CultureInfo.CurrentCulture);
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.Start(Play.Database());
        }
        finally
        {
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.CurrentCulture = current;
        }

        // Under de-DE these fractions would come out wrong if they were parsed with the current
        // culture.
        Assert.Equal(60.5f, M._balloonDelayValue);
        Assert.Equal(1.5f, M._focusAdmobNewDelayCount);
    }

    [Fact]
    public void ADealIsSavedUnderItsGameKindAndUtcTimeButNotOffline()
    {
        Play.Start(Play.Database());
        // Reads one game kind's deck node, blocking on Result.
        Func<string, object> decks = kind => Reference().Child("CardDeck/" + kind).GetValueAsync().Result.Value;
        AssertDeal(decks("OneCard"));

        // With UNITY_OFFLINE set, ReStart deals without saving, so ThreeCard stays null; once the
        // variable is cleared, the next deal is saved.
        Environment.SetEnvironmentVariable("UNITY_OFFLINE", "1");
        StageManager.Instance._gameKind = GAME_KIND.THREE;
        CardManager.Instance.ReStart();
        Assert.Null(decks("ThreeCard"));

        Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
        CardManager.Instance.ReStart();
        AssertDeal(decks("ThreeCard"));
    }

    static void AssertDeal(object decks)
    {
        // Expects one day key holding one time key. Joined, they parse as yyyyMMddHHmmss in UTC
        // and must lie within the last ten seconds, and the value must be a comma list of 52
        // distinct cards.
        var day = Assert.Single((Dictionary<string, object>)decks);
        var time = Assert.Single((Dictionary<string, object>)day.Value);
        var at = DateTime.ParseExact(day.Key + time.Key, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        Assert.InRange((DateTime.UtcNow - at).TotalSeconds, 0, 10);
        Assert.Equal(52, ((string)time.Value).Split(',').Distinct().Count());
    }

    [Fact]
    public void AnAnswerAfterStopGetGameInfoChangesNothing()
    {
        Play.Start(Play.Database());
        // Raises the version to 4 and the reward to 1, so a read that completed would be visible.
        Reference().UpdateChildrenAsync(new Dictionary<string, object> { ["DataVersion/Version"] = 4, ["GameInfo/DailyMissionReward"] = 1 });

        var answers = new Answers();
        Task.Factory.StartNew(M.GetGameInfo, CancellationToken.None, TaskCreationOptions.None, answers);
        answers.Next(); // asks for the version
        answers.Next(); // the version is newer: asks for GameInfo
        // Stopping between the GameInfo request and its answer drops the late answer: the reward
        // stays 7, there is no update and no notices, and the cache is still version 3.
        M.StopGetGameInfo();
        answers.Next(); // GameInfo comes late

        Assert.True(M._getGameInfo);
        Assert.Equal(7, M._dailyMissionRewardCount);
        Assert.False(G._isUpdate);
        Assert.Empty(G._noticeIndex);
        Assert.Equal(3, Cache()._dataVersion);
    }

    // Runs the database's answers one at a time, when the test says.
    class Answers : TaskScheduler
    {
        /// <summary>
        /// Tasks wait here in arrival order, and inline execution is refused, so none runs on the
        /// caller's thread before Next.
        /// </summary>
        readonly Queue<Task> _tasks = new Queue<Task>();
        protected override void QueueTask(Task task) => _tasks.Enqueue(task);
        protected override bool TryExecuteTaskInline(Task task, bool queued) => false;
        protected override IEnumerable<Task> GetScheduledTasks() => _tasks;
        /// <summary>
        /// Runs the oldest queued task and fails the test if the task cannot run; on an empty
        /// queue, Dequeue throws.
        /// </summary>
        public void Next() => Assert.True(TryExecuteTask(_tasks.Dequeue()));
    }
}
