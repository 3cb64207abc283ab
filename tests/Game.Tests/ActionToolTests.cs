// The action library, screen transitions and tools: the music and clouds between map and city, each action's end value, sequences and timing, TimeTools, the FPS/GM box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The GameSession the constructor takes can only come from this xUnit collection's fixture, so
/// every test here drives one shared running game, and xUnit runs the collection's tests one after
/// another.
/// </summary>
[Collection("game")]
public class ActionToolTests : IDisposable
{
    readonly GameSession game;
    /// <summary>
    /// The error count is taken when the test's instance is built, so NoNewErrors only fails on
    /// errors logged during this test.
    /// </summary>
    readonly int errors;
    public ActionToolTests(GameSession game) { this.game = game; errors = game.Errors.Count; }

    /// <summary>
    /// Skipping the first errors entries relies on game.Errors only ever being appended to.
    /// </summary>
    void NoNewErrors() => Assert.Empty(game.Errors.Skip(errors));
    static UI_Main_New Main => UIFactory.FindUI<UI_Main_New>();
    static UI_Bottom Bottom => UIFactory.FindUI<UI_Bottom>();
    /// <summary>
    /// Converts seconds to frames at 30 per second, rounded up, plus two spare frames; for example
    /// 0.25 s gives ceil(7.5) + 2 = 10 frames.
    /// </summary>
    void Seconds(float s) => game.Frames((int)Math.Ceiling(s * 30) + 2);
    static void Near(float expect, float actual) => Assert.True(Math.Abs(expect - actual) < 1e-3f, "expected " + expect + ", got " + actual);
    static void Near(Vector3 expect, Vector3 actual) => Assert.True((expect - actual).magnitude < 1e-3f, "expected " + expect + ", got " + actual);

    [Fact]
    public void MapAndHomeFadeTheMusicOverAndTheCloudsPartOverTheCity()
    {
        var bgm = CoroutineHost.GetCoroutineHost().AudioSourceBGM;
        Seconds(2.5f);                       // a fade left running by an earlier visit ends first
        UITool.PlayBgm("cityoneshot");
        // The volume right after the city clip starts is taken as full volume for every later
        // check.
        float full = bgm.volume;
        var volumes = new List<float>();
        float t0 = -1;
        // Track is polled once per frame: it logs the volume, marks the fade start one 1/30 s
        // frame before the first lowered volume it sees, and reports whether the named clip is now
        // playing.
        bool Track(string clip) { volumes.Add(bgm.volume); if (t0 < 0 && bgm.volume < full) t0 = Time.time - 1f / 30; return bgm.clip.name == clip; }

        // to the map: the city music fades out over 2 s, then the map's plays at full volume
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhengzhan/zhengzhan");
        game.RunUntil(() => Track("outsidedemo"));
        // The fade must take 2 s, with at most a few frames' slack for polling.
        Assert.InRange(Time.time - t0, 2f, 2.15f);
        Assert.Equal(full, bgm.volume);
        // The last sample is the new clip at full volume, so it is dropped; the rest must end on
        // 0, never rise, and pass through at least one value strictly between 0 and full.
        var fade = volumes.Take(volumes.Count - 1).ToList();
        Assert.Equal(0f, fade.Last());
        Assert.True(fade.Zip(fade.Skip(1), (a, b) => b <= a).All(x => x) && fade.Any(v => v > 0 && v < full));
        // Waits until the map tab is current, the main screen is gone and the clouds are gone, so
        // the trip home starts from a settled map.
        game.RunUntil(() => Bottom.GetCurType() == 2 && Main == null && UIFactory.FindUI<UI_CloudAnim>() == null);

        // home: clouds close in (you/zuo meet), the city comes, its island grows from 0.8 back to 1 while the clouds part and fade
        volumes.Clear(); t0 = -1;
        GameSession.Tap(Bottom, "dibudaohang/anniu/zhudao/zhudao");
        var cloud = game.WaitUI<UI_CloudAnim>();
        Transform you = cloud.transform.Find("cloud/you"), zuo = cloud.transform.Find("cloud/zuo");
        var widget = cloud.transform.Find("cloud").GetComponent<UIWidget>();
        // These keep the values from the last frame on which the cloud screen still existed, which
        // is what the end asserts check.
        Vector3 youEnd = Vector3.zero, zuoEnd = Vector3.zero; float alpha = 1, minScale = 1; bool closedWhenCityCame = false;
        game.RunUntil(() =>
        {
            Track("cityoneshot");
            if (UIFactory.FindUI<UI_CloudAnim>() == null) return true;
            youEnd = you.localPosition; zuoEnd = zuo.localPosition; alpha = widget.alpha;
            if (Main != null)
            {
                minScale = Math.Min(minScale, Main.transform.Find("daoyu").localScale.x);
                // Latches true on any frame where the city is shown, no island scale below 1 has
                // yet been seen, and both cloud halves sit at the origin.
                closedWhenCityCame |= minScale == 1 && youEnd == Vector3.zero && zuoEnd == Vector3.zero;
            }
            return false;
        });
        Assert.True(closedWhenCityCame);
        Near(new Vector3(500, 0, 0), youEnd);
        Near(new Vector3(-500, 0, 0), zuoEnd);
        Assert.Equal(0f, alpha);
        Assert.Equal(0.8f, minScale);
        Near(Vector3.one, Main.transform.Find("daoyu").localScale);
        // t0 was reset before the tap home, so this second timing measures only the fade back to
        // the city music.
        game.RunUntil(() => Track("cityoneshot"));
        Assert.InRange(Time.time - t0, 2f, 2.15f);
        Assert.Equal(full, bgm.volume);
        // The last sample is the city clip at full volume, and the one before it shows the old
        // clip faded right down to 0.
        Assert.Equal(0f, volumes[volumes.Count - 2]);
        game.RunUntil(() => Bottom.GetCurType() == 0 && UIFactory.GetSceneCamera().gameObject.activeSelf);
        NoNewErrors();
    }

    /// <summary>
    /// Every object made by Obj is kept here so that Clean can destroy it after the test.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();
    GameObject Obj(Vector3 pos = default, Vector3 euler = default)
    {
        var go = new GameObject("act");
        go.transform.localPosition = pos;
        go.transform.localEulerAngles = euler;
        made.Add(go);
        return go;
    }
    /// <summary>
    /// One frame is run after the Destroy calls so that they are processed before the next test
    /// starts.
    /// </summary>
    void Clean() { made.ForEach(UnityEngine.Object.Destroy); made.Clear(); game.Frames(1); }
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so each test's objects
    /// are removed even when an assert fails.
    /// </summary>
    public void Dispose() => Clean();

    [Fact]
    public void EachActionEndsOnWhatItNames()
    {
        GameObject Run(GameObject go, ActionBase a) { iAction.AddAction(go, a); return go; }
        var moveTo = Run(Obj(new Vector3(10, 0, 0)), new ActionMoveTo(0.5f, new Vector3(0, 20, 0)));
        var moveBy = Run(Obj(new Vector3(10, 0, 0)), new ActionMoveBy(0.5f, new Vector3(5, -5, 0)));
        var accel = Run(Obj(new Vector3(0, 7, 0)), new ActionAcceleratedMoveTo(0.5f, new Vector3(0, 10, 0), false));
        var bezier = Run(Obj(), new ActionBezierTo(0.5f, new Vector3(50, 50, 0), new Vector3(100, 0, 0)));
        var scaleTo = Run(Obj(), new ActionScaleTo(0.5f, new Vector3(2, 3, 1)));
        var bezierScale = Run(Obj(), new ActionBezierScaleTo(0.5f, new Vector3(1.5f, 1.5f, 1), new Vector3(0.5f, 0.5f, 1)));
        var rotTo = Run(Obj(), new ActionRotateTo(0.5f, new Vector3(0, 0, 90)));
        var rotBy = Run(Obj(euler: new Vector3(0, 0, 30)), new ActionRotateBy(0.5f, new Vector3(0, 0, 60)));
        var rotSimple = Run(Obj(euler: new Vector3(0, 0, 30)), new ActionRotateBySimple(0.5f, new Vector3(0, 0, 60)));
        var sprite = Obj().AddComponent<UISprite>();
        sprite.color = new Color(0.2f, 0.4f, 0.6f, 0.9f);
        Run(sprite.gameObject, new ActionFadeOutNGUI(0.5f));
        var label = Obj().AddComponent<UILabel>();
        Run(label.gameObject, new ActionFadeInNGUI(0.5f, 0.6f, 0));
        var panel = Obj().AddComponent<UIPanel>();
        panel.alpha = 0.8f;
        Run(panel.gameObject, new ActionFadeOutNGUI(0.5f));
        var cam = Obj().AddComponent<Camera>();
        cam.fieldOfView = 60;
        Run(cam.gameObject, new ActionCameraFov(0.5f, 30));
        var mat = new Material(Shader.Find("Unlit/Transparent"));
        Run(Obj(), new ActionMatFloatAnim(0.5f, mat, "_Cutoff", 0.2f, 0.7f));
        Run(Obj(), new ActionMatVectorAnim(0.5f, mat, "_Param", Vector4.zero, new Vector4(1, 2, 3, 4)));
        var scroll = Obj(new Vector3(0, 100, 0)).AddComponent<UIPanel>();
        scroll.clipOffset = new Vector2(0, -100);
        Run(scroll.gameObject, new ActionScrvMoveBy(0.5f, new Vector3(0, 40, 0)));
        var audio = Obj().AddComponent<AudioSource>();
        audio.volume = 0.8f;
        Run(audio.gameObject, new ActionAudioFade(0.5f, audio, 0.2f));
        var blink = Run(Obj(), new ActionBlink(0.5f, 2));

        // At 0.25 s, halfway through each 0.5 s action, the sampled values must lie strictly
        // between their start and end, showing that they are interpolated rather than set in one
        // jump.
        Seconds(0.25f);
        Assert.InRange(moveTo.transform.localPosition.y, 1f, 19f);
        Assert.InRange(sprite.alpha, 0.01f, 0.89f);
        Assert.InRange(cam.fieldOfView, 31f, 59f);
        Assert.InRange(audio.volume, 0.21f, 0.79f);
        // 10 + 11 = 21 frames have run by now, which is 0.7 s, well past every 0.5 s duration.
        Seconds(0.3f);
        Near(new Vector3(0, 20, 0), moveTo.transform.localPosition);
        Near(new Vector3(15, -5, 0), moveBy.transform.localPosition);
        Near(new Vector3(0, 10, 0), accel.transform.localPosition);
        Near(new Vector3(100, 0, 0), bezier.transform.localPosition);
        Near(new Vector3(2, 3, 1), scaleTo.transform.localScale);
        Near(new Vector3(0.5f, 0.5f, 1), bezierScale.transform.localScale);
        foreach (var r in new[] { rotTo, rotBy, rotSimple })
            Near(new Vector3(0, 0, 90), r.transform.localEulerAngles);
        // Exact equality: the fade changes only alpha and leaves the sprite's RGB untouched.
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0), sprite.color);
        Near(0.6f, label.alpha);
        Near(0, panel.alpha);
        Near(30, cam.fieldOfView);
        Near(0.7f, mat.GetFloat("_Cutoff"));
        Assert.Equal(new Vector4(1, 2, 3, 4), mat.GetVector("_Param"));
        Near(0.2f, audio.volume);
        Near(Vector3.one, blink.transform.localScale);                    // blinked, then shown again
        // Position plus clip offset stays at 0: 100 + (-100) before and 60 + (-60) after, so the
        // move shifts the clip offset by 40 and the panel by -40.
        Near(new Vector3(0, 60, 0), scroll.transform.localPosition);     // the view slides, its clip follows: the content stays put
        Assert.Equal(new Vector2(0, -60), scroll.clipOffset);
        NoNewErrors();
    }

    [Fact]
    public void SequenceRunsInOrderAndCallbacksGetTheirArguments()
    {
        var go = Obj();
        var other = Obj();
        var log = new List<string>();
        var times = new List<float>();
        void Log(string s) { log.Add(s); times.Add(Time.time); }
        var wait = new ActionInterval(0.3f);
        var ratios = new List<float>();
        // This callback receives the interval's progress ratio on each frame it runs.
        wait.SetDuringCallBack(r => ratios.Add(r));
        iAction.AddAction(go, new ActionSequence(
            new ActionCallback(() => Log("first")),
            wait,
            new ActionCallback(i => Log("index " + i), 7),
            new ActionMoveBy(0.2f, new Vector3(0, 10, 0)),
            new ActionCallback(o => Log("own " + o.name + " at " + ((GameObject)o).transform.localPosition.y)),
            new ActionCallback(o => Log("given " + (o == other)), other)));
        // A zero delay runs on the very first step, ahead of the sequence's first callback.
        iAction.AddActionCallbackDelay(go, 0, () => Log("now"));
        iAction.AddActionCallbackDelay(go, 0.2f, () => Log("delayed"));
        Seconds(0.8f);
        // a lone callback runs at its first step, a sequence's first one step later (it starts its first action first)
        Assert.Equal(new[] { "now", "first", "delayed", "index 7", "own act at 10", "given True" }, log);
        // The gap must be no more than one 1/30 s frame plus a little slack.
        Assert.InRange(times[1] - times[0], 0f, 0.034f);
        Assert.InRange(times[2] - times[0], 0.2f, 0.27f);
        // The indexed callback comes right after the 0.3 s wait.
        Assert.InRange(times[3] - times[0], 0.3f, 0.37f);
        // The 0.2 s move has to finish before the callback that reads the object's position runs.
        Assert.InRange(times[4] - times[3], 0.2f, 0.27f);
        Assert.Equal(1f, ratios.Last());
        // Ratios must rise strictly on every frame and end at exactly 1.
        Assert.True(ratios.Zip(ratios.Skip(1), (a, b) => a < b).All(x => x) && ratios.Count >= 10);
        NoNewErrors();
    }

    [Fact]
    public void ForeverRepeatsOnTimeAndTheCitysChestBobsBetweenItsMarks()
    {
        var go = Obj();
        var ticks = new List<float>();
        // Each pass of the endless loop waits 0.2 s and then logs a tick.
        iAction.AddAction(go, new ActionForever(new ActionSequence(new ActionInterval(0.2f), new ActionCallback(() => ticks.Add(Time.time)))));
        // 1.1 s gives 35 frames, about 1.17 s, which leaves room for 4 or 5 ticks depending on
        // when the first pass starts.
        Seconds(1.1f);
        Assert.InRange(ticks.Count, 4, 5);
        foreach (var gap in ticks.Zip(ticks.Skip(1), (a, b) => b - a)) Assert.InRange(gap, 0.2f, 0.27f);

        // the online-reward chest on the main screen bobs 3 up and 3 down from where it sat, over and over
        var chest = Main.transform.Find("zaixian/baoxiang2");
        var ys = new List<float>();
        // 60 frames cover about 2 s of the bob.
        for (int i = 0; i < 60; i++) { game.Frames(1); ys.Add(chest.localPosition.y); }
        float lo = ys.Min(), hi = ys.Max();
        // The full travel is 6, and the range allows up to 0.5 lower because frame sampling can
        // miss the exact peaks.
        Assert.InRange(hi - lo, 5.5f, 6f);
        // it goes up slowing to the top: halfway through each rise from the bottom it is more than halfway up
        var rise = new List<float>();
        int rises = 0;
        // Runs of rising samples are collected; when a run ends, it counts only if the sample just
        // before it is at the bottom and its last sample is at the top. For example, ys = lo, a,
        // b, hi, then a drop gives rise = [a, b, hi], and rise[1] = b must be above the midpoint.
        for (int i = 1; i < ys.Count; i++)
        {
            if (ys[i] > ys[i - 1]) { rise.Add(ys[i]); continue; }
            if (rise.Count > 0 && ys[i - 1 - rise.Count] < lo + 0.01f && rise.Last() > hi - 0.01f)
            {
                rises++;
                Assert.True(rise[(rise.Count - 1) / 2] > (lo + hi) / 2, "rise: " + string.Join(" ", rise));
            }
            rise.Clear();
        }
        // About 2 s of sampling should hold 3 or 4 complete rises.
        Assert.InRange(rises, 3, 4);
        NoNewErrors();
    }

    [Fact]
    public void ATransitionWithoutItsArtRunsItsTimeAndCallsBack()
    {
        var go = Obj();
        // The same blank 4x4 texture is passed as both images, so the transition has no art of its
        // own to show.
        var tex = new Texture2D(4, 4);
        var t = ActionTransitionRandom.CreateActionTransitionRandom(tex, tex);
        float done = -1, t0 = Time.time;
        iAction.AddAction(go, new ActionSequence(t, new ActionCallback(() => done = Time.time)));
        // Gives up after 90 frames, which is 3 s.
        game.RunUntil(() => done >= 0, 90);
        Assert.InRange(done - t0, t.Duration, t.Duration + 0.15f);
        var root = GameObject.Find("UI Root").transform;
        // No object with "Transition" in its name may be left under UI Root once the transition
        // has finished.
        Assert.DoesNotContain(Enumerable.Range(0, root.childCount), i => root.GetChild(i).name.Contains("Transition"));
        NoNewErrors();
    }

    [Fact]
    public void TimeToolsCountTenthsAndTheDayTurnsAtTheServersMidnightInThePlatformZone()
    {
        // Ticks here are milliseconds: "span" values are in tenths of seconds, and
        // GetAddSecTimeTic adds whole seconds.
        long t = TimeTools.GetTimeTic(2026, 3, 1, 23, 59, 58);
        Assert.Equal(15, TimeTools.GetSpanTime(t, t + 1500));
        Assert.Equal(16, TimeTools.GetSpanTime(t, t + 1501));                 // a started tenth counts
        // 90061001 ms is 900610.01 tenths, which is rounded up to 900611.
        Assert.Equal(900611, TimeTools.GetSpanTime(t, t + 90061001));         // 1 d 1 h 1 min 1.001 s
        Assert.Equal(90061, TimeTools.GetsecSpanTime(t, t + 90061999));       // whole seconds
        Assert.Equal(t + 1500, TimeTools.GetTimeAfterSubSecs(t, 15));
        // -1 is passed through unchanged rather than shifted.
        Assert.Equal(-1, TimeTools.GetTimeAfterSubSecs(-1, 15));
        Assert.Equal(t - 1500, TimeTools.GetTimeBeforeSubSecs(t, 15));
        Assert.Equal(t + 2000, TimeTools.GetAddSecTimeTic(t, 2));
        Assert.Equal("2026-3-1 23:59:58", TimeTools.GetTime3(t));
        Assert.Equal(0, TimeTools.GetDaysFromSpanTime(TimeTools.GetTimeTic(2026, 3, 1, 0, 0, 1), t));
        // 23:59:58 plus 3 s crosses midnight, so it counts as one day.
        Assert.Equal(1, TimeTools.GetDaysFromSpanTime(t, t + 3000));
        Assert.Equal(2, TimeTools.GetDaysFromSpanTime(TimeTools.GetTimeTic(2025, 12, 31, 12, 0, 0), TimeTools.GetTimeTic(2026, 1, 2, 1, 0, 0)));
        Assert.Equal(1, TimeTools.GetDaysFromSpanTime(TimeTools.GetTimeTic(2024, 12, 31, 12, 0, 0), TimeTools.GetTimeTic(2025, 1, 1, 12, 0, 0)));   // out of a leap year
        // Two days to 2025-1-1 plus 365 days of 2025 makes 367.
        Assert.Equal(367, TimeTools.GetDaysFromSpanTime(TimeTools.GetTimeTic(2024, 12, 30, 12, 0, 0), TimeTools.GetTimeTic(2026, 1, 1, 12, 0, 0)));

        // The shared ServerData values and the TZ variable are saved here and restored in the
        // finally block, so later tests see the original clock and zone.
        long serverTime = ServerData.ServerTime, loginTime = ServerData.LoginTime;
        string tz = Environment.GetEnvironmentVariable("TZ");
        try
        {
            ServerData.ServerTime = t;
            // The login moment is set to now, so the server clock the assertions below expect
            // stays only milliseconds past t.
            ServerData.LoginTime = DateTime.Now.Ticks;
            Assert.Equal(15, TimeTools.GetSpanTime(t + 1500));                // against the server's clock, rounded up
            Assert.Equal(15, TimeTools.GetSpanTime(t, 15));
            Assert.Equal(150, TimeTools.GetSpanTime2(t + 1500));
            // A time of 0 yields -1.
            Assert.Equal(-1, TimeTools.GetSpanTime(0));
            // 1050 ms in the past is -10.5 tenths, and rounding up gives -10.
            Assert.Equal(-10, TimeTools.GetSpanTime(t - 1050));
            long midnight = TimeTools.GetNextDayTime();
            Assert.Equal(TimeTools.GetTimeTic(2026, 3, 2, 0, 0, 0), midnight);
            Assert.InRange(TimeTools.GetSecSpanToZeroClock(), 1, 2);          // 23:59:58 and a few ms: under 2 s to midnight
            // the day turns at the server's (UTC) midnight: the task screen's reset hour and the local clock agree on it
            foreach (var zone in new[] { ("UTC", 24, "3-2 00:00"), ("Asia/Shanghai", 8, "3-2 08:00"), ("America/Bogota", 19, "3-1 19:00") })
            {
                Environment.SetEnvironmentVariable("TZ", zone.Item1);
                // Clearing the cache makes TimeZoneInfo.Local be looked up again, so the new TZ
                // value takes effect.
                TimeZoneInfo.ClearCachedData();
                Assert.Equal(zone.Item2, TimeTools.GetZeroClock());
                Assert.Equal(zone.Item3, TimeTools.GetTime(midnight));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
            ServerData.ServerTime = serverTime;
            ServerData.LoginTime = loginTime;
        }
        NoNewErrors();
    }

    [Fact]
    public void CornerTapsOpenTheFpsBoxWhoseGmButtonSendsTheCommand()
    {
        Obj().AddComponent<ShowFPS>();
        game.Frames(1);
        // Index 0 to 3 are the four corners, 4 is the centre, and 5 and 6 are the left and right
        // middle points.
        Vector2[] at = { new Vector2(40, 70), new Vector2(600, 70), new Vector2(40, 1060), new Vector2(600, 1060), new Vector2(320, 568), new Vector2(160, 568), new Vector2(480, 568) };
        // Trace fakes a single drag: it touches down on the first spot, moves through the rest and
        // lifts on the last, then reports whether the FPS box's shown flag flipped.
        bool Trace(params int[] spots)
        {
            bool before = ShowFPS.s_ShowFPS;
            EasyTouch.On_TouchStart?.Invoke(new Gesture { position = at[spots[0]] });
            foreach (var i in spots.Skip(1)) EasyTouch.On_TouchDown?.Invoke(new Gesture { position = at[i] });
            EasyTouch.On_TouchUp?.Invoke(new Gesture { position = at[spots.Last()] });
            return ShowFPS.s_ShowFPS != before;
        }
        // Click fakes an IMGUI mouse-up at the given point and runs one frame so that the box's
        // GUI code sees it.
        void Click(float x, float y) { Event.current = new Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) }; game.Frames(1); }
        var console = Console.Out;
        var heard = new StringWriter();
        try
        {
            Assert.False(Trace(0, 1, 2, 3));                 // the four corners alone
            Assert.False(Trace(0, 1, 5, 4, 6, 2, 3));        // through the middle too
            Click(60, 10);
            Assert.False(ShowFPS.s_ShowGMCommand);           // no box yet, no buttons
            Assert.True(Trace(0, 1, 5, 6, 2, 3));            // corners and both sides: the box opens
            Click(60, 10);                                   // "gm"
            Assert.True(ShowFPS.s_ShowGMCommand);
            // The console is captured from here on so the outgoing command can be seen; the writer
            // is synchronized in case it is written from another thread.
            Console.SetOut(TextWriter.Synchronized(heard));
            Click(300, 160);                                 // "send"
            Assert.False(ShowFPS.s_ShowGMCommand);
            game.RunUntil(() => heard.ToString().Contains("GameServer: GMCOMMAND_MSG"), 60);
            Assert.True(Trace(0, 1, 5, 6, 2, 3));            // the same pattern closes it
            Clean();
            // With the ShowFPS object destroyed, the same drag no longer toggles anything.
            Assert.False(Trace(0, 1, 5, 6, 2, 3));           // gone, it no longer listens
        }
        finally
        {
            Console.SetOut(console);
            // The static flags are reset so that a failure here cannot leave the box open for
            // later tests.
            ShowFPS.s_ShowFPS = ShowFPS.s_ShowGMCommand = false;
        }
        NoNewErrors();
    }
}
