/*
 * Drives a fresh Scene through the text commands standard input takes and checks the game from
 * outside: throws, taps and button touches, returning misses, curveballs, rated catches, the
 * ring's cycle, the spawn and camera buttons, the background, the sparkles and idle variations.
 * Each test instance builds its Scene in a field, and Scene's constructor clears PlayerLoop's
 * static lists, so parallel runs are turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ThrowingSceneTests {
    /// <summary>
    /// Straight up the centre line, 200 pixels a frame.
    /// </summary>
    private const string Swipe = "down 540 300\nmove 540 500\nmove 540 700\nup 540 900";
    /// <summary>
    /// One and a quarter turns of radius about 150 around (540, 450): bottom, right, top, left,
    /// bottom, right.
    /// </summary>
    private const string Circles = "down 540 300\nmove 646 343\nmove 690 450\nmove 646 556\nmove 540 600\nmove 433 556\nmove 390 450\nmove 433 343\nmove 540 300\nmove 646 343\nmove 690 450";
    private readonly Scene scene = new Scene();

    /// <summary>
    /// Only show and unknown commands answer with text, so the result is their replies joined.
    /// </summary>
    private string Run(string lines) => string.Concat(lines.Split('\n').Select(scene.Run));

    private Vector3 Ball => scene.model.transform.position;
    private Vector3 Velocity => scene.model.GetComponent<Rigidbody>().velocity;

    [Fact]
    public void SwipeThrowsForwardAndUp() {
        Run("down 540 300\nmove 540 600");
        Assert.True(Ball.y > -1.9f && !scene.touchHandler.IsReleased());
        Run("move 540 800\nup 540 1000");
        Assert.True(scene.touchHandler.IsReleased() && Velocity.z > 100f && Velocity.y > 10f);
        float vy = Velocity.y;
        Run("wait 1");
        // A drop over 0.6 in one frame, well over the 9.81 / 60 ≈ 0.16 a frame that stub gravity
        // adds alone.
        Assert.True(Velocity.y < vy - 0.6f);
    }

    [Theory]
    [InlineData("down 540 1500\nmove 540 1500\nup 540 1500")]
    [InlineData("down 540 1500\nup 540 1500")]
    [InlineData("down 540 300\nmove 540 1800\nclick spawn")]
    public void TapOrTouchOverButtonPutsBallBack(string touch) {
        Run(touch);
        Assert.False(scene.touchHandler.IsReleased());
        Assert.Equal("(0.00, -2.00, 5.00)", Ball.ToString());
    }

    [Theory]
    [InlineData("down 540 300\nmove 540 320\nmove 540 340\nup 540 360", 50)]
    [InlineData("down 540 300\nmove 700 500\nmove 900 700\nup 1080 900", 30)]
    public void MissedBallComesBack(string throwing, int frames) {
        Run(throwing + "\nwait 5");
        Assert.True(scene.touchHandler.IsReleased());
        Run("wait " + frames);
        Assert.False(scene.touchHandler.IsReleased());
        Assert.Equal("(0.00, -2.00, 5.00)", Ball.ToString());
    }

    [Fact]
    public void SpinMakesCurveball() {
        Run(Circles);
        Assert.True(scene.sparkles.isPlaying);
        Run("move 540 500\nmove 540 700\nup 540 900\nwait 1");
        float vx = Velocity.x;
        Run("wait 1");
        Assert.True(scene.touchHandler.IsCurveball() && Velocity.x < vx);
        Assert.Contains("| Curveball\n", Run("wait 40\nshow"));
    }

    [Theory]
    [InlineData(115, 540, "Excellent throw!")]
    [InlineData(85, 540, "Great throw!")]
    [InlineData(55, 540, "Nice throw!")]
    [InlineData(10, 540, "Caught!")]
    [InlineData(115, 800, "Caught!")]
    public void CatchRatesThrowAndResumes(int frames, int x, string rating) {
        int before = int.Parse(scene.pokeballsLeft.text);
        // Replace swaps every x in Swipe, so 800 gives "down 800 300" through "up 800 900".
        Run($"wait {frames}\n" + Swipe.Replace("540", x.ToString()) + "\nwait 10");
        Assert.Contains($"panel shown: {rating} | \n", Run("show"));
        Assert.Equal((before + 1).ToString(), scene.pokeballsLeft.text);
        Assert.Equal(0f, Time.timeScale);
        Run("click resume");
        Assert.Contains("panel hidden", Run("show"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("(0.00, -2.00, 5.00)", Ball.ToString());
    }

    [Fact]
    public void RingShrinksAndStartsAgain() {
        Assert.Equal(4f, scene.colouredRing.localScale.x);
        Run("wait 100");
        // From scale 4 to between 1.4 and 1.5 in 100 frames; 55 more frames find it above 3.5
        // again.
        Assert.InRange(scene.colouredRing.localScale.x, 1.4f, 1.5f);
        Run("wait 55");
        Assert.True(scene.colouredRing.localScale.x > 3.5f);
    }

    [Fact]
    public void RingHoldsFromReleaseUntilReset() {
        Run("down 540 300\nmove 540 320\nmove 540 340\nup 540 360");
        float time = scene.ringScaler.GetTime();
        Run("wait 10");
        Assert.Equal(time, scene.ringScaler.GetTime());
        Run("wait 40");
        Assert.True(scene.ringScaler.GetTime() > time);
    }

    [Fact]
    public void SpawnButtonCyclesDummies() {
        // Each click moves on one step: Dummy 2, then an empty slot with no dummy standing, then
        // back to Dummy 1.
        string[] expected = { "Dummy 2, dummy Dummy 2(Clone)", "empty, dummy none", "Dummy 1, dummy Dummy 1(Clone)" };
        Assert.Contains("spawn button Dummy 1, dummy Dummy 1(Clone)", Run("show"));
        foreach (string shown in expected) {
            Assert.Contains("spawn button " + shown, Run("click spawn\nshow"));
        }
    }

    [Fact]
    public void CameraButtonSwitchesBackCamera() {
        Assert.Contains("camera quad shown, Back Camera playing True, leaves playing False with 0 particles", Run("click camera\nshow"));
        Assert.Contains("camera quad hidden, Back Camera playing False, leaves playing True", Run("click camera\nshow"));
    }

    [Fact]
    public void BackgroundFillsView() {
        // 365.69 is 2 · tan 30° · 316.70, the view height at that depth for the 60° field of view,
        // and 205.70 is that times the 0.5625 aspect.
        Assert.Contains("background (0.00, 0.00, 316.70) scale (365.69, 205.70, 1.00)", Run("show"));
    }

    [Fact]
    public void SparklesFollowBall() {
        Run("down 540 300\nmove 700 600");
        Assert.Contains($"sparkles playing False at {Ball + new Vector3(0f, 0.2f, -0.3f)}", Run("show"));
    }

    [Fact]
    public void VariationSetsIdleVariation() {
        string shown = string.Concat(Enumerable.Repeat("variation\nshow\n", 30)).TrimEnd();
        string[] values = Run(shown).Split('\n').Where(l => l.StartsWith("spawn")).Select(l => l.Substring(l.Length - 1)).Distinct().OrderBy(v => v).ToArray();
        Assert.Equal(new[] { "0", "1" }, values);
    }
}
