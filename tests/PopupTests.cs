/*
 * Drives the in-game popups and the stock pile through simulated clicks and key presses, then
 * checks both the rendered screen text and the managers' fields. Each test starts a game from
 * Play.Database, sometimes with one changed value or offline, and reads state through the Stage
 * and Data shortcuts. The help, double-point and card-change flows are checked for time scale,
 * points, age progress, mode and the deal that follows. The last test pins the order in which
 * stock cards come back after the pile runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// Finds the object by its scene name and sends it OnClick; if the name is missing, Find
    /// returns null and the call throws.
    /// </summary>
    static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }
    /// <summary>
    /// Expression-bodied, so it is looked up on every use and follows whatever instance exists
    /// after Play.Start runs again.
    /// </summary>
    static StageManager Stage => StageManager.Instance;
    static CPlayData Data => GameManager.Instance._playData;

    [Fact]
    public void HelpPausesTimeUntilClosedByItsButtonOrTheBackKey()
    {
        var root = Play.Start(Play.Database());
        Click("HelpButton");
        Assert.Contains("== HelpPopup ==", Scene.Screen(root));
        // A time scale of 0 is the paused state, and the drag flag is set only while the popup is
        // open.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.Instance._canScrollDrag);
        Click("HelpCloseButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance._canScrollDrag);

        Click("HelpButton");
        // The Escape press is acted on during a frame, which is why Engine.Frame runs before the
        // checks.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("HelpPopup", Scene.Screen(root));
    }

    [Fact]
    public void DoublePointAdDoublesThePointsAndAClearedAgeSkipsTheOffer()
    {
        var root = Play.Start(Play.Database());
        var answers = new List<bool>();
        Stage.SetScore(150);
        UIDoublePointChance.Instance.Open(answers.Add);
        Assert.Contains("Point: 150", Scene.Screen(root));
        Click("DoublePointAdButton");
        // The ad doubles 150 to 300, closes the popup and reports true to the callback given to
        // Open.
        Assert.Equal(300, Stage._point);
        Assert.DoesNotContain("DoublePointPopup", Scene.Screen(root));
        Assert.Equal(new[] { true }, answers);

        // With 1200 age points the age counts as cleared, so Open answers true at once and shows
        // nothing, leaving two entries in answers.
        Data.SetAgePoint(1200);
        UIDoublePointChance.Instance.Open(answers.Add);
        Assert.Equal(new[] { true, true }, answers);
        Assert.DoesNotContain("DoublePointPopup", Scene.Screen(root));
    }

    [Fact]
    public void CardChangeAdFlipsTheModeMovesThePointsAndDealsAnew()
    {
        var db = Play.Database();
        var root = Play.Start(db);
        // Turning one stock card first means the later Stock: 24 check can only pass on a fresh
        // deal.
        Click("Stock");
        Stage.SetScore(100);
        Click("CardChangeButton");
        Assert.Contains("Content: Start a new game in 3-card draw mode?", Scene.Screen(root));
        Click("NewGameAdButton");
        // The change completes over several frames, so the test waits until the 100 stage points
        // have moved into the age total.
        Play.RunUntil(() => Data._agePoint == 100);

        string screen = Scene.Screen(root);
        Assert.Contains("GameMode: DRAW 3", screen);
        Assert.Contains("Stock: 24", screen);
        Assert.DoesNotContain("NewGameCardChangePopup", screen);
        Assert.Equal(0, Stage._point);
        // Restarting without a fresh save shows that the three-card mode and the age points were
        // stored.
        Play.Start(db, fresh: false);
        Assert.Equal(GAME_KIND.THREE, Stage._gameKind);
        Assert.Equal(100, Data._agePoint);
    }

    [Fact]
    public void CardChangeWithPointsThatClearTheAgeMovesToTheNextAge()
    {
        var root = Play.Start(Play.Database());
        // 1100 age points plus 200 stage points clear the age, so the change moves to BRONZE,
        // resets the age total to 0 and makes the village's second age current.
        Data.SetAgePoint(1100);
        Stage.SetScore(200);
        Click("Stock");
        Click("CardChangeButton");
        Click("NewGameAdButton");
        Play.RunUntil(() => Data._ageKind == AGE_KIND.BRONZE);

        Assert.Equal(0, Data._agePoint);
        Assert.False(IngameUIController.Instance._isAgeClear);
        Assert.Same(UIVillage.Instance._ages[1], UIVillage.Instance._currentAge);
        Assert.Equal(0, Stage._point);
        Assert.Contains("Stock: 24", Scene.Screen(root));
    }

    [Fact]
    public void OfflineAdsChangeNeitherTheModeNorThePoints()
    {
        // Offline, the ad button brings up a notice instead, and the mode, the give-up flag and
        // the points all stay as they were.
        var root = Play.Start(Play.Database(), offline: true);
        Stage.SetScore(150);
        Click("CardChangeButton");
        Click("NewGameAdButton");
        string screen = Scene.Screen(root);
        Assert.Contains("MessageTitle: Notice", screen);
        Assert.Contains("Message: No video ad is available right now.", screen);
        Assert.Contains("GameMode: DRAW 1", screen);
        Assert.Equal(GAME_KIND.ONE, Stage._gameKind);
        Assert.False(Stage._isGameGiveUp);

        var answers = new List<bool>();
        UIDoublePointChance.Instance.Open(answers.Add);
        Click("DoublePointAdButton");
        // The double-point popup still answers true offline but leaves the 150 points undoubled.
        Assert.Equal(150, Stage._point);
        Assert.Equal(new[] { true }, answers);
    }

    [Fact]
    public void WithNoAdReadyTheNoticeShowsInsteadOfTheAdButton()
    {
        // With AdsOrder set to 9 in the Aos settings, the card-change popup shows the no-ad notice
        // and omits the ad button.
        var root = Play.Start(Play.Database(db => db["GameInfo"]["Aos"]["AdsOrder"] = 9));
        Click("CardChangeButton");
        string screen = Scene.Screen(root);
        Assert.Contains("NoAdNotice: No video ad is ready.", screen);
        Assert.DoesNotContain("[NewGameAdButton]", screen);
    }

    [Fact]
    public void StockTurnsUpOneOrThreeCardsAndTakesThemBackInDealOrder()
    {
        var root = Play.Start(Play.Database());
        var label = CardManager.Instance._appearLabel;
        var first = new List<string>();
        // In draw-one mode, 24 clicks turn the whole stock one card at a time, and the label is
        // recorded after each click.
        for (int i = 0; i < 24; ++i) { Click("Stock"); first.Add(label.text); }
        Assert.Single(first[0].Split(' '));
        Assert.Contains("Stock: 0", Scene.Screen(root));

        // A click on the empty stock takes the turned cards back, so the count returns to 24.
        Click("Stock");
        Assert.Contains("Stock: 24", Scene.Screen(root));
        // Only 23 cards are replayed, so one card is left for the three-card check.
        for (int i = 0; i < 23; ++i) { Click("Stock"); Assert.Equal(first[i], label.text); }

        Stage._gameKind = GAME_KIND.THREE;
        Click("Stock");
        // With one card left, a three-card turn shows it after the two before it, so the label
        // holds the last three turned cards in deal order and the stock is empty.
        Assert.Equal(first[21] + " " + first[22] + " " + first[23], label.text);
        Assert.Contains("Stock: 0", Scene.Screen(root));
    }
}
