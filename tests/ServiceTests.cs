/*
 * Covers service helpers reached after a game start: the support mail built by
 * ExceptionHandler.OutputData, touch feedback drawn from the object pool, scroll focusing through
 * a spring panel, animation that runs on real time, and the purchase analytics log. Output is
 * captured from the console or from Unity's log callback and read back as text. The scroll and
 * animation checks advance the engine with Engine.Run or Play.RunUntil until a component finishes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void OutputDataOpensASupportMailHoldingVersionDeviceAndPlayData()
    {
        Play.Start(Play.Database());
        // Saving first makes the mail's play data equal what ConvertData.SaveData gives for the
        // current data.
        GameManager.Instance.SavePlayInfo();
        var console = Console.Out;
        var output = new StringWriter();
        // Console output goes to a writer only for the call and is restored in finally.
        Console.SetOut(output);
        try { ExceptionHandler.Instance.OutputData(); }
        finally { Console.SetOut(console); }

        // Takes the single OpenURL line and drops its 9-character prefix.
        string url = output.ToString().Split('\n').Single(l => l.StartsWith("OpenURL: ")).Trim().Substring(9);
        Assert.StartsWith("mailto:support@gamestudio.example?subject=Age%20of%20solitaire&body=", url);
        // With no plus sign in the URL, spaces are escaped as %20 throughout.
        Assert.DoesNotContain("+", url);
        // Adding 6 skips past "&body=" before unescaping.
        string body = Uri.UnescapeDataString(url.Substring(url.IndexOf("&body=") + 6));
        Assert.Contains("Version : 1.2.3\n", body);
        Assert.Contains("Model : " + SystemInfo.deviceModel + "\n", body);
        Assert.Contains("OS : " + SystemInfo.operatingSystem + "\n", body);
        Assert.EndsWith("data : " + ConvertData.SaveData(GameManager.Instance._playData), body);
    }

    [Fact]
    public void SetFeedBackUIPlacesFreePooledObjectsAtTheTouchUntilTheirEffectEnds()
    {
        Play.Start(Play.Database());
        var camera = GameObject.Find("Camera").GetComponent<Camera>();
        camera.transform.localPosition = new Vector3(1f, 2f, -10f);
        var feedBack = FeedBackUI.Instance.transform;
        feedBack.localPosition = new Vector3(5f, 0f, 0f);

        // Without a camera, nothing is placed.
        FeedBackUI.Instance.SetFeedBackUI(new Vector2(810f, 1440f), null);
        Assert.Equal(0, feedBack.childCount);
        // The fourth request finds no free pooled object and adds nothing, so three children
        // remain.
        for (int i = 0; i < 4; ++i) // the pool holds three
            FeedBackUI.Instance.SetFeedBackUI(new Vector2(810f, 1440f), camera);

        Assert.Equal(3, feedBack.childCount);
        var placed = feedBack.GetChild(0);
        Assert.True(placed.gameObject.activeSelf);
        // The placed position depends on both the touch and the camera's position and is compared
        // to one decimal through ToString.
        Assert.Equal("(1.3, 2.5, 0.0)", placed.position.ToString());

        // Running just past the lifetime returns the object to the pool's transform, inactive,
        // with no errors logged.
        Engine.Run(placed.GetComponent<CObject>()._lifeTime + 0.2f);
        Assert.Equal(0, feedBack.childCount);
        Assert.False(placed.gameObject.activeSelf);
        Assert.Same(ObjectPool.Instance.transform, placed.parent);
        Assert.Empty(Play.Errors);
    }

    [Fact]
    public void ScrollFocusSpringsThePanelToThePlaceClampedAtTheStart()
    {
        Play.Start(Play.Database());
        foreach (var movement in new[] { UIScrollView.Movement.Horizontal, UIScrollView.Movement.Vertical })
        {
            var go = new GameObject("ScrollView");
            var panel = go.AddComponent<UIPanel>();
            // The region is 400 long along the scroll axis, so half the view is 200.
            panel.baseClipRegion = movement == UIScrollView.Movement.Horizontal ? new Vector4(0f, 0f, 400f, 200f) : new Vector4(0f, 0f, 200f, 400f);
            var scroll = go.AddComponent<UIScrollView>();
            scroll.movement = movement;
            var focus = new CScrollFocus { m_ScrollView = scroll };
            focus.Init();

            // 500 along the list puts the view's centre there: 300 past the start.
            focus.SetFocus(500f);
            // Waits for the SpringPanel that SetFocus left on the object to switch itself off at
            // the target.
            Play.RunUntil(() => !go.GetComponent<SpringPanel>().enabled);
            // Horizontal scrolling moves the panel left, so x is negated, while vertical scrolling
            // moves it up.
            float moved = movement == UIScrollView.Movement.Horizontal ? -go.transform.localPosition.x : go.transform.localPosition.y;
            Assert.Equal(300f, moved, 1);

            // 50 would scroll before the start of the list: back at the start.
            focus.SetFocus(50f);
            Play.RunUntil(() => !go.GetComponent<SpringPanel>().enabled);
            // 50 minus half the view (200) would be -150, so the panel is clamped to the origin.
            Assert.Equal("(0.0, 0.0, 0.0)", go.transform.localPosition.ToString());
        }
    }

    [Fact]
    public void AnimationPlaysByRealTimeAtTimeScaleZeroAndOnlyALoopStartsOver()
    {
        Play.Start(Play.Database());
        var loopObject = new GameObject("Loop");
        var animation = loopObject.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "Spin", length = 0.2f, wrapMode = WrapMode.Loop };
        animation.AddClip(animation.clip, "Spin");
        var loop = loopObject.AddComponent<AnimationExtention>();
        var once = IngameUIController.Instance._colorPaper; // 1.5 s, Once
        // At time scale 0, scaled time stands still, so any progress must come from real time.
        Time.timeScale = 0f;

        float start = Time.realtimeSinceStartup;
        once.Play();
        loop.Play();
        Engine.Run(0.7f);
        Assert.True(once._isPlaying);
        // 0.7 s of a 1.5 s clip is about 0.47, checked loosely between 0.3 and 0.9.
        Assert.InRange(once._animation["ColorPaper"].normalizedTime, 0.3f, 0.9f);
        Assert.True(loop._isPlaying);
        // A value at or below 2 after 0.7 s shows that the 0.2 s loop restarts instead of counting
        // on.
        Assert.InRange(animation["Spin"].normalizedTime, 0f, 2f); // 3.5 if it never started over

        Play.RunUntil(() => !once._isPlaying, 3f);
        // The one-shot clip ends between 1.5 and 3 real seconds after the start, while the loop
        // keeps playing.
        Assert.InRange(Time.realtimeSinceStartup - start, 1.5f, 3f);
        Assert.True(loop._isPlaying);
        Time.timeScale = 1f;
    }

    [Fact]
    public void PlayingAgainStartsOverAndANamedClipIsTheOnePlayed()
    {
        Play.Start(Play.Database());
        var paper = IngameUIController.Instance._colorPaper; // 1.5 s, Once
        paper.Play();
        Engine.Run(1f);
        // Playing again at 1 s restarts the clip, so 0.8 s later it is about 0.53 through instead
        // of finished.
        paper.Play();
        Engine.Run(0.8f); // the first playback would end both at 1.5 s
        Assert.True(paper._isPlaying);
        Assert.InRange(paper._animation["ColorPaper"].normalizedTime, 0.4f, 0.9f);

        paper._animation.AddClip(new AnimationClip { name = "Burst", length = 0.5f }, "Burst");
        paper._isUseTimeScale = true;
        // With _isUseTimeScale on, naming a clip plays that clip on the Animation.
        paper.Play("Burst");
        Assert.True(paper._animation.IsPlaying("Burst"));
    }

    [Fact]
    public void SetPurchaseLogSendsEachParameterUnderItsName()
    {
        Play.Start(Play.Database());
        string logged = null;
        // Keeps only the text of the last logged message.
        LogCallback listen = (condition, stackTrace, type) => logged = condition;
        Application.logMessageReceived += listen;
        FireBaseAnalyticsManager.Instance.SetPurchaseLog("gem_pack", 1.99, "USD", "T-42");
        Application.logMessageReceived -= listen;

        // The parameters follow the event name as name=value pairs, with the double printed as
        // 1.99.
        Assert.Equal("Analytics: add_payment_info inapp_item=gem_pack, transaction_id=T-42, currency=USD, value=1.99", logged);
    }
}
