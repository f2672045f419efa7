/*
 * Drives the dive scene with the same typed lines Main reads, through Build and Step, then checks
 * the sub's widgets, the catalogue, the printed sounds and the surface. Every test begins with
 * Build, which resets the shared static world. The tests therefore run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// The tests share the stand-in's static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DiveTests
{
    /// <summary>
    /// Reads the same flag that Main prints as names=open.
    /// </summary>
    static bool NamesOpen => Player.nameDropdown.gameObject.activeSelf;
    static float Parse(string text) => float.Parse(text, CultureInfo.InvariantCulture);


    [Fact]
    public void SteeringThrottleTurnPitchAndDepth()
    {
        Build();
        // The first frame runs every Awake, and the depth reads 206, which the last check compares
        // against.
        Step("");
        Assert.Equal("206", Player.DepthText.text);
        // After six frames at 0.25 the throttle is expected to be exactly 1, and one frame at -0.5
        // then gives 0.75.
        Step("wheel=0.25 6");
        Assert.Equal(1f, Player.throttleSlider.value);
        Step("wheel=-0.5");
        Assert.Equal(0.75f, Player.throttleSlider.value);
        // Five frames at x=1 give a heading of 10, two degrees a frame.
        Step("x=1 5");
        Assert.Equal(10f, Player.transform.eulerAngles.y, 3);

        // Sixty frames of upward input should leave the pitch between 30 and 32.1; three frames
        // down must lower it, and by then the sub has moved along +z and risen.
        Step("y=1 60");
        float pitch = Player.pitchSlider.value;
        Assert.InRange(pitch, 30f, 32.1f);
        Step("y=-1 3");
        Assert.True(Player.pitchSlider.value < pitch);
        Assert.True(Player.transform.position.z > 0f);
        Assert.True(int.Parse(Player.DepthText.text) < 206);
    }


    [Fact]
    public void SpaceOpensTheNamesOnlyForACreatureWithin30Units()
    {
        Build("Squid");
        Step("");
        GameObject squid = Global.Acts[0].ActGO;
        // Straight ahead on the camera's ray, 31 units away the creature is out of reach and at 29
        // it is within it.
        squid.transform.position = new Vector3(0f, 20f, 31f);
        Step("space");
        Assert.False(NamesOpen);

        // Hidden first, so that the later visible cursor proves the names opened it.
        Cursor.visible = false;
        squid.transform.position = new Vector3(0f, 20f, 29f);
        Step("space");
        Assert.True(NamesOpen);
        // A zero timeScale pauses play: Engine skips FixedUpdate and the clock stops.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible);
    }


    [Theory]
    [InlineData(1, "NAMED", "Shark Discovered and Correctly Named.")]
    [InlineData(2, "DISCOVERED", "Shark Discovered.")]
    public void NamingMarksTheKindAndRemovesAllOfIt(int entry, string state, string message)
    {
        Build();
        Step("space");
        Step("name=" + entry);
        ActMasterScript.ActPrefab shark = AMS.ActPrefabs[0];
        Assert.Equal(state, shark.state.ToString());
        Assert.Same(entry == 1 ? shark.named : shark.discovered, shark.image.sprite);
        Assert.Equal(message, Player.commText.text);
        Assert.False(NamesOpen || Cursor.visible);
        Assert.Equal(1f, Time.timeScale);

        // Ten frames later every Shark object is inactive, including the one at z=20, so a second
        // Space finds nothing ahead.
        Step("10");
        Assert.All(Global.Acts.Where(a => a.iAct == 0), a => Assert.False(a.ActGO.activeSelf));
        Step("space");
        Assert.False(NamesOpen);
        // 250 frames are five seconds at 0.02 a frame, by which time the message has cleared.
        Step("250");
        Assert.Equal(string.Empty, Player.commText.text);
    }


    /// <summary>
    /// Each round names what lies ahead, then turns 45 frames at two degrees a frame, a quarter
    /// turn: shark at +z, turtle at +x, squid at -z.
    /// </summary>
    [Theory]
    [InlineData(new string[0], "1 2 3", "WIN")]
    [InlineData(new string[0], "1 2 1", "COMPLETE")]
    [InlineData(new[] { "Shark", "Turtle" }, "1 2", "SESSION")]
    public void FindingTheLastKindEndsTheGame(string[] kinds, string entries, string ending)
    {
        Build(kinds);
        foreach (string entry in entries.Split(' '))
        {
            Assert.Equal(string.Empty, GMS.endText.text);
            Step("space");
            Step("name=" + entry + " 10");
            Step("x=1 45");
        }
        Assert.Equal(ending, GMS.endText.text);

        Vector3 position = Player.transform.position, heading = Player.transform.eulerAngles;
        // With DoNotRun set, throttle and turn input must move nothing.
        Step("wheel=1 x=1 10");
        Assert.Equal(position, Player.transform.position);
        Assert.Equal(heading, Player.transform.eulerAngles);
    }


    [Fact]
    public void EachChannelPlaysItsOwnClipsAtItsOwnPace()
    {
        Build();
        StringWriter output = new StringWriter();
        // Captures the lines PlayOneShot prints: "sound", channel, clip, "volume=", "t=".
        Console.SetOut(output);
        // 3000 frames are 60 seconds.
        Step("3000");
        SoundBackgroundScript sound = UnityEngine.Object.FindObjectOfType<SoundBackgroundScript>();
        foreach (var (channel, clips, first) in new[] { ("Sound1", sound.Sound1, 2f), ("Sound2", sound.Sound2, 5f) })
        {
            float earliest = first, latest = first + 0.05f;
            string[][] plays = output.ToString().Split('\n').Select(l => l.Split(' ')).Where(p => p[0] == "sound" && p[1] == channel).ToArray();
            Assert.True(plays.Length >= 2);
            foreach (string[] play in plays)
            {
                // [2..] strips "t=" and [7..] strips "volume=".
                float time = Parse(play[4][2..]);
                Assert.InRange(Parse(play[3][7..]), 0f, 0.3f);
                Assert.InRange(time, earliest, latest);
                // A whale clip (3 s) at 2.00 puts the next play between 9.99 and 25.05.
                earliest = time + clips.Single(c => c.name == play[2]).length + 4.99f;
                latest = earliest + 15.06f;
            }
        }
    }


    [Fact]
    public void SurfaceWandersWithinOneUnitAtHeight64()
    {
        Build();
        Transform surface = UnityEngine.Object.FindObjectOfType<SurfaceScript>().transform;
        float least = 0f, most = 0f;
        // 2000 frames are 40 seconds.
        for (int i = 0; i < 2000; i++)
        {
            Step("");
            Vector3 position = surface.position;
            Assert.Equal(64f, position.y);
            Assert.True(Math.Abs(position.x) < 1.02f && Math.Abs(position.z) < 1.02f);
            least = Math.Min(least, position.x);
            most = Math.Max(most, position.x);
        }
        // x has to pass 0.25 on both sides, so the surface really moves.
        Assert.True(least < -0.25f && most > 0.25f);
    }
}
