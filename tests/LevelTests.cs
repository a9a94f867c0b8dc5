/*
 * Drives the level built by Level.Start through Engine.Frame, one 0.02 s step per call, and checks
 * the positions, angles and flags the scripts leave behind. Objects are looked up by name at each
 * check, so the helpers stay valid after a reload replaces them. One test reads RoomReset's
 * private fields by reflection, so it depends on their names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test plays the level as the start builds it, one frame at a time.
public class LevelTests {

    GameObject mc;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built level
    /// with MC at (0, 1).
    /// </summary>
    public LevelTests () {
        Level.Start();
        mc = GameObject.Find("MC");
    }

    static void Frames (int count, params KeyCode[] keys) {
        for (int i = 0; i < count; i++)
            Engine.Frame(keys);
    }

    static float Y (string name) => GameObject.Find(name).transform.position.y;

    static float LeverAngle () => GameObject.Find("Lever").transform.eulerAngles.z;

    static float[] Platforms () => new[] { Y("P1"), Y("P2"), Y("P3"), Y("P4") };

    [Fact]
    public void LeverTipsRightFromTheLeftAndBackFromTheRight () {
        // MC walks 0.1 a frame from x 0, so it passes the lever at x 5 and ends at x 6 facing
        // right.
        Frames(60, KeyCode.LeftShift, KeyCode.RightArrow);
        Assert.Equal(270, LeverAngle());
        Assert.Equal(new[] { 1.05f, 0.05f, -0.95f, -1.95f }, Platforms());
        Frames(1, KeyCode.LeftShift, KeyCode.LeftArrow);
        Assert.Equal(0, LeverAngle());
        Assert.Equal(new[] { -1.95f, -0.95f, 0.05f, 1.05f }, Platforms());
    }

    [Fact]
    public void LeverStaysOutOfReachFacingAwayOrInAnotherColour () {
        // MC reaches x 0.1, then 4.2, then 4.1 facing left, with the lever behind it. The checks
        // after the colour change show the lever never turned.
        Frames(1, KeyCode.LeftShift, KeyCode.RightArrow);
        Frames(41, KeyCode.RightArrow);
        Frames(1, KeyCode.LeftShift, KeyCode.LeftArrow);
        SpriteRenderer sprite = mc.GetComponent<SpriteRenderer>();
        Color own = sprite.color;
        sprite.color = new Color(0, 0, 1, 1);
        Frames(1, KeyCode.LeftShift, KeyCode.RightArrow);
        Assert.Equal(0, LeverAngle());
        Assert.Equal(new[] { -1.95f, -0.95f, 0.05f, 1.05f }, Platforms());
        sprite.color = own;
        Frames(1, KeyCode.LeftShift, KeyCode.RightArrow);
        Assert.Equal(270, LeverAngle());
    }

    [Fact]
    public void BlockTurnsAtItsTopAndThreeBelowPausesAndIsSentUp () {
        List<float> heights = Enumerable.Range(0, 80).Select(i => { Frames(1); return Y("Block"); }).ToList();
        Assert.All(heights.Take(9), y => Assert.Equal(3.9f, y, 0.001f));
        Assert.True(heights[10] < 3.9f);
        Assert.True(heights.Max() <= 4.001f);
        int bottom = heights.IndexOf(heights.Min());
        // The block stays at 3.9 at first, and three units lower is 0.9, inside the 0.8 to 1 range
        // allowed for drift.
        Assert.InRange(heights[bottom], 0.8f, 1f);
        Assert.True(heights[bottom + 1] > heights[bottom]);
        float falling = heights.Last();
        Assert.True(falling < heights[heights.Count - 2]);
        GameObject.Find("Block").GetComponent<TrapSmashDown>().sendUp = true;
        Frames(1);
        // With sendUp set, the next frame lifts the block by 0.1, the upSpeed that Level.Build
        // gives it.
        Assert.Equal(falling + 0.1f, Y("Block"), 0.001f);
    }

    [Theory]
    [InlineData("Block")]
    [InlineData("BoxTrap")]
    public void TrapContactKillsOnceAndReloadsTheLevelASecondLater (string trap) {
        Vector3 contact = GameObject.Find(trap).transform.position;
        mc.transform.position = contact;
        Frames(1);
        Assert.False(mc.GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(GameObject.Find("Smear(Clone)"));
        Assert.NotNull(GameObject.Find("BoneSound(Clone)"));
        Vector3 camera = Camera.main.transform.position;
        Frames(1, KeyCode.LeftArrow, KeyCode.Space);
        Assert.Equal(contact, mc.transform.position);
        Assert.True(mc.GetComponent<PlayerWalk>().facingRight);
        Frames(23);
        // Out of the trap and back in half a second after the first contact.
        mc.transform.position = new Vector3(-5, 1, 0);
        Frames(1);
        Assert.Equal(camera, Camera.main.transform.position);
        mc.transform.position = GameObject.Find(trap).transform.position;
        // MC must still be the same object after frame 47 and must be replaced by frame 53, about
        // a second after the contact in frame 1. A wait restarted by the new contact in frame 27
        // would run past frame 70.
        Frames(21);
        Assert.Same(mc, GameObject.Find("MC"));
        Frames(6);
        GameObject again = GameObject.Find("MC");
        Assert.NotSame(mc, again);
        // The reload builds new objects, so MC is a different object back at Build's (0, 1). The
        // clones are gone because Load clears every object.
        Assert.Equal(new Vector3(0, 1, 0), again.transform.position);
        Assert.True(again.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(GameObject.Find("Smear(Clone)"));
    }

    [Fact]
    public void RoomRecordsTheStartOfEachListedObjectSkippingEmptyOnes () {
        RoomReset room = GameObject.Find("Room").GetComponent<RoomReset>();
        // The positions are read before the frame because the block moves during it. Engine.Frame
        // runs each new Start before any FixedUpdate or Update, and the null entry is left out.
        List<Vector3> start = room.roomObjects.Where(o => o != null).Select(o => o.transform.position).ToList();
        Frames(1);
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        Assert.Equal(start, (List<Vector3>)typeof(RoomReset).GetField("objectPositions", flags).GetValue(room));
        Assert.Same(mc.GetComponent<PlayerNav>(), typeof(RoomReset).GetField("MCNav", flags).GetValue(room));
    }

    [Fact]
    public void PlayerWalksTurnsAndJumpsEachStoppedByItsFlag () {
        PlayerWalk walk = mc.GetComponent<PlayerWalk>();
        Frames(10, KeyCode.RightArrow);
        Frames(1, KeyCode.LeftArrow);
        Assert.Equal(0.9f, mc.transform.position.x, 0.001f);
        Assert.False(walk.facingRight);
        // The jump rises 0.3 at once and falls back, snapping exactly to the ground y of 1
        // recorded in Start, so the later check can be exact.
        Frames(1, KeyCode.Space);
        Assert.True(mc.transform.position.y > 1);
        Frames(30);
        Assert.Equal(1, mc.transform.position.y);
        walk.movementDisabled = true;
        // With movement off, the arrow still turns MC but leaves x at 0.9. With turning off, it
        // moves MC to 0.8 but keeps it facing right.
        Frames(1, KeyCode.RightArrow);
        Assert.Equal(0.9f, mc.transform.position.x, 0.001f);
        Assert.True(walk.facingRight);
        walk.movementDisabled = false;
        walk.flipDisabled = true;
        Frames(1, KeyCode.LeftArrow);
        Assert.Equal(0.8f, mc.transform.position.x, 0.001f);
        Assert.True(walk.facingRight);
        walk.jumpDisabled = true;
        Frames(1, KeyCode.Space);
        Assert.Equal(1, mc.transform.position.y);
    }

    [Fact]
    public void CameraKeepsMCsXAndYUntilStopFollow () {
        Frames(5, KeyCode.RightArrow, KeyCode.Space);
        Vector3 at = mc.transform.position;
        Assert.Equal(new Vector3(at.x, at.y, -10), Camera.main.transform.position);
        Camera.main.GetComponent<FollowPlayer>().stopFollow = true;
        Frames(5, KeyCode.RightArrow);
        Assert.Equal(new Vector3(at.x, at.y, -10), Camera.main.transform.position);
    }

    [Fact]
    public void StartPlaysALineAFrameAndReportsUnknownKeys () {
        StringWriter output = new StringWriter();
        // Run reloads the level itself. "Jump" is not a KeyCode, so it is reported, while
        // LeftArrow still steps MC back from 0.1 to 0.
        Program.Run(new StringReader("RightArrow\nJump LeftArrow\n"), output);
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, lines.Length);
        Assert.Contains("MC (0.10, 1.00, 0.00) right shown", lines[0]);
        Assert.Contains("MC (0.00, 1.00, 0.00) left shown", lines[1]);
        Assert.Contains("unknown key: Jump", lines[1]);
    }
}
