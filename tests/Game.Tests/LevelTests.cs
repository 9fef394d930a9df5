/*
 * Checks one loaded level and the rules behind it: lane changes, jumps, flight timing, trigger
 * zones, swipe and tap recognition, and Bezier and Catmull-Rom spline maths. Scene tests drive the
 * game with Host.Do command strings and Engine frames, then read positions, animator flags and UI
 * state. Unit tests build LaneState, JumpState, FlyState or spline components directly and pass
 * them explicit times and points. Each test instance points GAME_DATA_DIR at its own temporary
 * folder before Host.Start and restores the old value in Dispose. Touch fakes one finger, one
 * frame per call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The level ShootLevel_2_1 (J18–J26), then its rules: lanes, jumps, swipes, taps, splines.</summary>
public class LevelTests : IDisposable
{
    /// <summary>
    /// Read when the instance is built, before the constructor body changes the variable, so
    /// Dispose can put back what the process had, null included.
    /// </summary>
    private readonly string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own fresh folder name.
    /// </summary>
    private readonly string saveDir = Path.Combine(Path.GetTempPath(), "level-" + Guid.NewGuid().ToString("N"));

    public LevelTests()
    {
        // Set before Host.Start so anything that reads the variable during start-up already sees
        // the temporary folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
        Host.Start();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
        // The folder exists only if something wrote to it, and Directory.Delete throws on a
        // missing folder.
        if (Directory.Exists(saveDir))
        {
            Directory.Delete(saveDir, true);
        }
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Allows a distance of 1e-3 for computed points; Assert.Equal on two Vector3 values goes
        // through Equals, which compares components exactly.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    // One frame with finger 0 at (x, y), moved from the last frame's touch.
    private static void Touch(TouchPhase phase, float x, float y)
    {
        Vector2 p = new Vector2(x, y);
        // On the first touch, with no touch left from the last frame, last equals p and the delta
        // is zero.
        Vector2 last = Input.touches.Length > 0 ? Input.touches[0].position : p;
        Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = p, deltaPosition = p - last } };
        Engine.RunFrame();
        if (phase == TouchPhase.Ended)
        {
            // Clearing the touches after Ended gives the next Began a zero delta and leaves later
            // frames without a finger.
            Input.touches = new Touch[0];
        }
    }

    [Fact]
    public void J18_SwipesMoveOneLaneAndJump()
    {
        Host.Do("load ShootLevel_2_1");
        Transform player = PlayerShoot.instance.transform;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured only around the first swipe, to find the lane-change line it
        // writes.
        Console.SetOut(log);
        Host.Do("swipe right");
        Assert.InRange(player.position.x, 0.1f, 1.9f);  // the move takes 0.1 s
        Host.Do("frames 2");
        Console.SetOut(console);
        Assert.Contains("lane 0 -> 1", log.ToString());
        Assert.Equal(1, PlayerShoot.instance.CurrentLane);
        // Lanes are 2 units apart: lane 1 sits at x = 2 and lane -1 at x = -2.
        Assert.Equal(2f, player.position.x, 3);
        Host.Do("swipe left");
        // Two left swipes from lane 1 move one lane each, through lane 0 to lane -1.
        Host.Do("swipe left");
        Host.Do("frames 3");
        Assert.Equal(-1, PlayerShoot.instance.CurrentLane);
        Assert.Equal(-2f, player.position.x, 3);
        Host.Do("swipe up");
        Host.Do("frames 8");
        // After 8 frames the player is between 1 and 2 units up; 40 frames later it has landed
        // exactly at 0.
        Assert.InRange(player.position.y, 1f, 2f);
        Host.Do("frames 40");
        Assert.Equal(0f, player.position.y);
    }

    [Fact]
    public void J19_FlightTimesOutFromTheFirstUpdateThenEnds()
    {
        FlyState fly = new FlyState();
        List<string> events = new List<string>();
        fly.OnFlyInitiated += () => events.Add("start");
        fly.OnFlyAnimationFinished += () => events.Add("timeout");
        fly.OnFlyFinished += () => events.Add("end");
        Time.time = 10f;
        // The start time is 10, but the 1 s timeout counts from the first UpdateState at 20, so
        // the flight survives the call at 20.75 and ends at 21, not at 11.
        fly.StartFly(1f);
        foreach (float t in new[] { 20f, 20.75f, 21f })
        {
            Assert.True(fly.Flying && fly.IsStartFly);  // timed from the first update, at 20
            Time.time = t;
            fly.UpdateState();
        }
        // The timeout clears Flying without setting IsEndFly; only EndFly sets it and clears
        // IsStartFly.
        Assert.False(fly.Flying || fly.IsEndFly);
        fly.EndFly();
        Assert.True(fly.IsEndFly && !fly.IsStartFly);
        fly.StartFly(5f);
        // ResetState after StartFly(5) leaves the next UpdateState with nothing to time out: the
        // flight is over, no second timeout fires, and the events end with the second start.
        fly.ResetState();
        fly.UpdateState();
        Assert.True(!fly.Flying && fly.IsEndFly && !fly.IsStartFly);
        Assert.Equal(new[] { "start", "timeout", "end", "start" }, events);
    }

    [Fact]
    public void J20_LevelPathsGivePointsAndLookups()
    {
        Host.Do("load ShootLevel_2_1");
        // Points x = 1..7 evenly on a line at z = 20: x = 1 + 6t, 20 steps of 0.3.
        BezierSpline bezier = GameObject.Find("BezierPath").GetComponent<BezierSpline>();
        // t = 0.25 gives x = 1 + 6 × 0.25 = 2.5.
        Near(new Vector3(2.5f, 0f, 20f), bezier.GetPoint(0.25f));
        // The seven points make two curves of 3 units of x each; the expected velocity is 3, not
        // 6, the rate over one curve's own parameter, with no z offset.
        Near(new Vector3(3f, 0f, 0f), bezier.GetVelocity(0.6f));
        // Length 1.5 is 5 of the 20 steps of 0.3, so t = 5 / 20 = 0.25; t = 0.75 is 15 steps, 4.5.
        Assert.Equal(0.25f, bezier.GetTimeByLength(1.5f), 3);
        Assert.Equal(4.5f, bezier.GetLengthByTime(0.75f), 3);
        // Points (0,0,0) (2,0,5) (0,1,10) (-2,0,15) at z = 40; the middle midpoint is (-p0 + 9p1 + 9p2 - p3) / 16.
        CatmullRomSpline path = GameObject.Find("CatmullRomPath").GetComponent<CatmullRomSpline>();
        // x = (0 + 18 + 0 + 2) / 16 = 1.25, y = 9 / 16 = 0.5625, z = (45 + 90 - 15) / 16 + 40 =
        // 47.5.
        Near(new Vector3(1.25f, 0.5625f, 47.5f), path.GetPoint(0.5f));
        // At the middle of the segment the expected velocity is (p0 - 11p1 + 11p2 - p3) / 8: x =
        // (-22 + 2) / 8 = -2.5, y = 11 / 8 = 1.375, z = (-55 + 110 - 15) / 8 = 5.
        Near(new Vector3(-2.5f, 1.375f, 5f), path.GetVelocity(0.5f));
    }

    [Fact]
    public void J21_ObstacleKillsThePlayerAndTheRunStops()
    {
        Host.Do("load ShootLevel_2_1");
        Host.Do("enter Obstacle");
        Vector3 at = PlayerShoot.instance.transform.position;
        Host.Do("swipe right");
        // An exact comparison: after the obstacle kills the player, a swipe must not move it at
        // all.
        Assert.Equal(at, PlayerShoot.instance.transform.position);
    }

    [Fact]
    public void J22_RailShowsTheSparkAndSetsTheRailFlag()
    {
        Host.Do("load ShootLevel_2_1");
        Transform effect = PlayerShoot.instance.transform.Find("Effect");
        Animator player = PlayerShoot.instance.GetPlayerAnimator();
        Animator skate = GameObject.Find("AdornmentModel").GetComponent<Animator>();
        Host.Do("enter Rail");
        // Entering the rail spawns the spark under the player's Effect child and sets IsSlider on
        // both the player and the skate animators; exiting undoes both.
        Assert.Equal("fx_spark(Clone)", effect.GetChild(0).name);
        Assert.True(player.GetBool("IsSlider") && skate.GetBool("IsSlider"));
        Host.Do("exit Rail");
        Assert.Equal(0, effect.childCount);
        Assert.False(player.GetBool("IsSlider") || skate.GetBool("IsSlider"));
        Host.Do("enter Rail");
        // Deactivating the rail while the player is on it must undo the same state as an exit.
        GameObject.Find("Rail").SetActive(false);
        Assert.False(player.GetBool("IsSlider") || skate.GetBool("IsSlider"));
        Assert.Equal(0, effect.childCount);
    }

    [Fact]
    public void J23_FollowerKeepsItsXAndYAndThePlayersZ()
    {
        Host.Do("load ShootLevel_2_1");
        Host.Do("frames 10");
        float z = PlayerShoot.instance.transform.position.z;
        // Exact equality: x and y stay at the follower's own 6 and 3 while z copies the player's;
        // z > 0 shows the player has moved, so the z check cannot pass trivially at 0.
        Assert.Equal(new Vector3(6f, 3f, z), GameObject.Find("Follower").transform.position);
        Assert.True(z > 0f);
    }

    [Fact]
    public void J24_DragTurnsTheRoleModel()
    {
        // Goes through the entry UI with an account name before StateCharacter can be opened.
        Host.Do("type InputAccount X");
        Host.Do("click btnEnter");
        Host.Do("click btnEnter");
        Host.Do("frames 2");
        Host.Do("open StateCharacter");
        Transform model = GameObject.Find("Model").transform;
        Host.Do("drag RoleModel 30");
        // A drag of 30 turns the model by -30, read back as 330 because eulerAngles lie in [0,
        // 360); the drag of -50 then turns it by +50 to 380, read back as 20.
        Assert.Equal(330f, model.localRotation.eulerAngles.y, 2);
        // A drag must not also register as a click.
        Assert.Equal(UICamera.ClickNotification.None, UICamera.currentTouch.clickNotification);
        Host.Do("drag RoleModel -50");
        Assert.Equal(20f, model.localRotation.eulerAngles.y, 2);
    }

    [Fact]
    public void J25_AdornmentFlagsAndCostumeClips()
    {
        Host.Do("load ShootLevel_2_1");
        AdornmentAnimator adornment = GameObject.Find("Adornment").GetComponent<AdornmentAnimator>();
        Animator model = adornment.adornModel[0].GetComponent<Animator>();
        adornment.SetIdle(true);
        adornment.SetSkateSliderWeight(true);
        Assert.True(model.GetBool("IsIdle") && model.GetBool("IsSlider"));
        adornment.isSliderAdorn = false;
        adornment.SetSkateSliderWeight(false);
        // With isSliderAdorn off, SetSkateSliderWeight(false) leaves IsSlider as it was, still
        // true.
        Assert.True(model.GetBool("IsSlider"));
        // Clips Idle, Run, Jump, Slide, Run_Costume; replaced by Jump, Girl2_Costume.
        GameObject player = PlayerShoot.instance.gameObject;
        AnimationClip[] clips = player.GetComponent<AnimationClipReplacement>().Animations;
        // The override controller is indexed by original clip name: a replaced name gives its
        // replacement clip, and an untouched one gives its own clip back.
        var aoc = Assert.IsType<AnimatorOverrideController>(player.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Same(clips[0], aoc["Jump"]);
        Assert.Same(clips[1], aoc["Run_Costume"]);
        Assert.Equal("Idle", aoc["Idle"].name);
    }

    [Fact]
    public void J26_HudShowsShieldsAndTheShieldInUse()
    {
        Host.Do("load ShootLevel_2_1");
        UILabel label = GameObject.Find("LabelShield").GetComponent<UILabel>();
        UISprite sprite = GameObject.Find("SpriteShield").GetComponent<UISprite>();
        TweenAlpha tween = sprite.GetComponent<TweenAlpha>();
        Assert.Equal("3", label.text);
        PlayerManager.instance.numberOfShield = 0;
        PlayerManager.instance.usingShield = true;
        Host.Do("frames 5");
        // With no shields left while one is in use, the count shows 0 wrapped in colour markup,
        // and after 5 frames the sprite's alpha is part-way through its fade.
        Assert.Equal("[FF2211]0[-]", label.text);
        Assert.True(sprite.enabled && tween.enabled);
        Assert.InRange(sprite.alpha, 0.31f, 0.99f);
        PlayerManager.instance.usingShield = false;
        Host.Do("frames 1");
        // One frame after the shield stops being used, both the sprite and its tween are switched
        // off.
        Assert.False(sprite.enabled || tween.enabled);
    }

    [Fact]
    public void LaneState_MovesOneLaneOverAtLeastTheDefaultTime()
    {
        LaneState lane = new LaneState();
        List<int> finished = new List<int>();
        // The callback records (from, to), so one finished move from lane 0 to lane 1 gives { 0, 1
        // }.
        lane.OnLaneTransitionFinished = (from, to) => finished.AddRange(new[] { from, to });
        lane.MoveToLane(1f, Vector3.zero, lane.ComputeTargetLane(1), 0.05f);
        // 0.05 s is raised to 0.1 s: half-way at 1.05, past the 20% that switches lanes.
        Assert.Equal(1f, lane.GetLaneSwitchStatePosition(Vector3.zero, 1.05f, 1f).x, 3);
        // ComputeTargetLane(0) already gives 1, so the current lane has switched while the move is
        // unfinished, as the empty list confirms.
        Assert.Equal(1, lane.ComputeTargetLane(0));
        Assert.Empty(finished);
        Assert.Equal(1f, lane.GetLaneSwitchStatePosition(Vector3.zero, 1.25f, 1f).x, 3);
        // By 1.5, past the 0.1 s move that ends at 1.1, the call returns Vector3.zero and the
        // finished callback has run once.
        Assert.Equal(Vector3.zero, lane.GetLaneSwitchStatePosition(Vector3.zero, 1.5f, 1f));
        Assert.Equal(new[] { 0, 1 }, finished);
    }

    [Fact]
    public void JumpState_LaunchSpeedOnceThenEndsAtTheApex()
    {
        JumpState jump = new JumpState();
        int started = 0;
        jump.OnJumpInitiated += () => started++;
        jump.StartJump(1f, 0f, 2f);
        // With the last argument true, the result is 6.261 = √(2 × 9.8 × 2), the speed that climbs
        // 2 units under gravity 9.8.
        Assert.Equal(6.261f, jump.GetJumpStatePosition(0f, 1.1f, 1f, 9.8f, true), 3);
        // With the last argument false, the first argument comes back unchanged.
        Assert.Equal(3f, jump.GetJumpStatePosition(3f, 1.5f, 1f, 9.8f, false));
        Assert.True(jump.Jumping);
        // At 6.261 the apex comes 6.261 / 9.8 ≈ 0.639 s in, at 1.639 counted from 1: between the
        // 1.5 call, still jumping, and the 1.7 call, which ends the jump.
        jump.GetJumpStatePosition(0f, 1.7f, 1f, 9.8f, false);
        Assert.False(jump.Jumping);
        // The initiated event fired once, for StartJump, and not on later calls.
        Assert.Equal(1, started);
    }

    /// <summary>
    /// The cases expect horizontal movement weighted 1.6, upward 1 and downward 1.2 (18 right gives
    /// 28.8, 40 down gives 48), with the larger weighted part naming the direction.
    /// </summary>
    [Theory]
    [InlineData(640, 360, 40, 40, SwipeDir.Right)]   // up 40, right 64
    [InlineData(640, 360, 18, 30, SwipeDir.Up)]      // up 30, right 28.8
    [InlineData(640, 360, -20, 30, SwipeDir.Left)]   // up 30, left 32
    [InlineData(640, 360, 25, -40, SwipeDir.Down)]   // down 48, right 40
    [InlineData(640, 360, 10, 0, SwipeDir.Right)]    // 10 px at 96 dpi: over 0.1 inch
    [InlineData(640, 360, 9, 0, SwipeDir.None)]      // a tap
    [InlineData(1200, 100, -100, 0, SwipeDir.None)]  // in the corner: x over 1024, y under 108
    [InlineData(1000, 100, -100, 0, SwipeDir.Left)]
    [InlineData(1200, 120, -100, 0, SwipeDir.Left)]
    public void Swipe_DirectionByWeightsDistanceAndCorner(float x, float y, float dx, float dy, SwipeDir expected)
    {
        List<SwipeDir> swipes = new List<SwipeDir>();
        ShooterInput.Instance.AcceptInput = true;
        ShooterInput.Instance.OnSwipe += swipes.Add;
        // Began, Moved and Ended in three frames, the end at the same place as the move.
        Touch(TouchPhase.Began, x, y);
        Touch(TouchPhase.Moved, x + dx, y + dy);
        Touch(TouchPhase.Ended, x + dx, y + dy);
        Assert.Equal(expected == SwipeDir.None ? new SwipeDir[0] : new[] { expected }, swipes);
    }

    [Fact]
    public void Taps_ShortMovesTapAndQuickTapsPairIntoDoubleTaps()
    {
        ShooterInput input = ShooterInput.Instance;
        input.AcceptInput = true;
        int singles = 0, doubles = 0;
        foreach ((string name, Action count) in new (string, Action)[] { ("OnSingleTap", () => singles++), ("OnDoubleTap", () => doubles++) })
        {
            // Both events are non-public, so they are subscribed through reflection:
            // GetAddMethod(true) returns the non-public add accessor, and CreateDelegate rebuilds
            // each lambda as the event's own delegate type.
            EventInfo e = typeof(ShooterInput).GetEvent(name, BindingFlags.Instance | BindingFlags.NonPublic);
            e.GetAddMethod(true).Invoke(input, new object[] { Delegate.CreateDelegate(e.EventHandlerType, count.Target, count.Method) });
        }
        int[] expected = { 0, 1, 1, 2, 2 };
        // Tap 1 follows a pause and counts only as a single; taps 2 to 4 come at once, 2 pairing
        // with 1 and 4 with 3; tap 5 follows a pause and pairs with nothing.
        for (int i = 0; i < 5; i++)
        {
            Host.Do(i == 0 || i == 4 ? "frames 10" : "frames 0");  // over 0.3 s since the last tap
            Touch(TouchPhase.Began, 640f, 360f);
            // A 9 px move at release, under the swipe distance, still counts as a tap.
            Touch(TouchPhase.Ended, 649f, 360f);
            Assert.Equal(i + 1, singles);
            Assert.Equal(expected[i], doubles);
        }
    }

    /// <summary>
    /// After Reset and AddCurve the points lie at x = 1..7 with joints 3 and 6. Aligned: moving 2
    /// to (3, 1) sets 4 along (4, 0) - (3, 1) = (1, -1), normalized, at its own length 1 from the
    /// joint. Mirrored: moving 4 to (6, 2) sets 2 to 2 × (4, 0) - (6, 2) = (2, -2).
    /// </summary>
    [Theory]
    [InlineData(BezierControlPointMode.Free, 2, 4, 5f, 0f)]
    [InlineData(BezierControlPointMode.Aligned, 2, 4, 4.7071f, -0.7071f)]  // the left handle's line, its own length
    [InlineData(BezierControlPointMode.Mirrored, 4, 2, 2f, -2f)]
    [InlineData(BezierControlPointMode.Mirrored, 5, 4, 5f, 0f)]            // the end joint has one handle
    public void BezierSpline_SetControlPointKeepsTheJointsMode(BezierControlPointMode mode, int index, int other, float x, float y)
    {
        BezierSpline spline = new GameObject("Spline").AddComponent<BezierSpline>();
        spline.Reset();
        spline.AddCurve();
        spline.SetControlPointMode(index, mode);
        spline.SetControlPoint(index, index == 2 ? new Vector3(3f, 1f, 0f) : new Vector3(6f, 2f, 0f));
        // A handle index reads the mode of its joint, so the mode set through it comes back
        // unchanged.
        Assert.Equal(mode, spline.GetControlPointMode(index));
        Near(new Vector3(x, y, 0f), spline.GetControlPoint(other));
    }

    [Fact]
    public void BezierSpline_PointVelocityAndDirectionOnACurve()
    {
        BezierSpline spline = new GameObject("Spline").AddComponent<BezierSpline>();
        spline.transform.position = new Vector3(0f, 0f, 5f);
        spline.points = new[] { Vector3.zero, Vector3.up, new Vector3(1f, 1f, 0f), Vector3.right };
        // (p0 + 3p1 + 3p2 + p3) / 8 = (0.5, 0.75), shifted by the object's z of 5.
        Near(new Vector3(0.5f, 0.75f, 5f), spline.GetPoint(0.5f));
        // 0.75 × (-p0 - p1 + p2 + p3) = (1.5, 0); a velocity is a direction, so the position
        // offset does not apply.
        Near(new Vector3(1.5f, 0f, 0f), spline.GetVelocity(0.5f));
        Near(Vector3.up, spline.GetDirection(0f));
        // t beyond 1 clamps to the last point.
        Near(new Vector3(1f, 0f, 5f), spline.GetPoint(2f));
    }

    [Fact]
    public void BezierSpline_AddCurveAndAppendOrReplaceBySpline()
    {
        BezierSpline a = new GameObject("A").AddComponent<BezierSpline>();
        a.Reset();
        a.SetControlPointMode(3, BezierControlPointMode.Mirrored);
        // AddCurve extends by three points one unit apart and gives the new end joint the previous
        // end joint's mode.
        a.AddCurve();
        Assert.Equal(new Vector3(7f, 0f, 0f), a.points[6]);
        Assert.Equal(BezierControlPointMode.Mirrored, a.GetControlPointMode(6));
        a.isCurveAavailable[1] = false;
        // t = 1 belongs to the last curve, here the second, and not to one past the end.
        Assert.Equal(new[] { true, false, false }, new[] { a.GetAvailable(0.25f), a.GetAvailable(0.75f), a.GetAvailable(1f) });

        BezierSpline b = new GameObject("B").AddComponent<BezierSpline>();
        b.transform.position = new Vector3(10f, 0f, 0f);
        b.Reset();
        // b's local points x = 1..4 are (11..14, 0, 0) in world space.
        b.totalLength = 3f;
        a.totalLength = 6f;
        a.AddCurve(b, false);
        // b's first point is skipped; the rest come in world space; one mode a joint.
        Assert.Equal(new Vector3(12f, 0f, 0f), a.points[7]);
        // One mode each for joints 0, 3, 6 and 9.
        Assert.Equal(4, a.modes.Length);
        a.SetControlPoint(9, new Vector3(14f, 0f, 0f));
        Assert.Equal(new[] { true, false, true }, a.isCurveAavailable);
        // Appending adds lengths, 6 + 3; replacing (true) keeps only b's points and length.
        Assert.Equal(9f, a.totalLength);
        a.AddCurve(b, true);
        Assert.Equal(new Vector3(11f, 0f, 0f), a.points[0]);
        Assert.Equal(3f, a.totalLength);
    }

    [Fact]
    public void Splines_LengthAndTimeLookupsWalkTheStepLengths()
    {
        // Steps 1, 2, 3, 4: length 4.5 is half-way through the third step, t = 2.5 / 4.
        BezierSpline bezier = new GameObject("Bezier").AddComponent<BezierSpline>();
        bezier.stepsPerCurve = 4;
        bezier.Reset();
        CatmullRomSpline catmull = new GameObject("CatmullRom").AddComponent<CatmullRomSpline>();
        catmull.stepsPerCurve = 2;
        catmull.points = new Transform[2];
        bezier.magnitudes = catmull.magnitudes = new[] { 1f, 2f, 3f, 4f };
        bezier.totalLength = catmull.totalLength = 10f;
        foreach (Func<float, float> timeByLength in new Func<float, float>[] { bezier.GetTimeByLength, catmull.GetTimeByLength })
        {
            // A negative length clamps to t = 0, and the full length 10 gives t = 1.
            Assert.Equal(new[] { 0.625f, 0f, 1f }, new[] { timeByLength(4.5f), timeByLength(-1f), timeByLength(10f) });
        }
        // The reverse lookup: t = 0.625 is 2.5 steps, 1 + 2 + 3 × 0.5 = 4.5.
        Assert.Equal(4.5f, bezier.GetLengthByTime(0.625f), 4);
        Assert.Equal(4.5f, catmull.GetLengthByTime(0.625f), 4);
        Assert.Equal(10f, catmull.GetLengthByTime(1f), 4);
    }

    [Fact]
    public void CatmullRomSpline_ResetFindsPointsAndGizmosSampleTheLengths()
    {
        GameObject go = new GameObject("Path");
        go.transform.position = Vector3.right;
        for (int i = 0; i < 4; i++)
        {
            GameObject point = new GameObject(i == 2 ? "Marker" : "Path_Point" + i);
            // Parented without keeping world position and then placed locally, so the points end
            // at (1, 0, i) in world space.
            point.transform.SetParent(go.transform, false);
            point.transform.localPosition = new Vector3(0f, 0f, i);
        }
        CatmullRomSpline spline = go.AddComponent<CatmullRomSpline>();
        // Reset collects the path points from the children and leaves out the one named Marker.
        go.SendMessage("Reset");
        Assert.Equal(new[] { "Path_Point0", "Path_Point1", "Path_Point3" }, Array.ConvertAll(spline.points, p => p.name));
        // z = 0, 1, 3: 30 steps over 2 sections of a straight path, so the chords add up to 3.
        go.SendMessage("OnDrawGizmos");
        Assert.Equal(30, spline.magnitudes.Length);
        Assert.Equal(3f, spline.totalLength, 3);
        // t runs per section, not per length: 0.5 ends the first section at z = 1, though half the
        // length would be at z = 1.5.
        Near(new Vector3(1f, 0f, 1f), spline.GetPoint(0.5f));
        Near(new Vector3(1f, 0f, 3f), spline.GetPoint(1f));
    }
}
