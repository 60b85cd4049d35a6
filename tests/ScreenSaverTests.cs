/*
 * Each test drives the screensaver through Program.Main with command-line style arguments and
 * captures everything it prints by pointing Console.Out at a StringWriter. It then checks the
 * timestamped log lines and "screen:" lines that the stub player writes. Expected times are frame
 * counts divided by 60 and printed to two decimals, so "1.50" is frame 90. Frame skips Main so
 * that it can call ClockDisplay.SetTimeFormat between Build and a single frame; it sets no
 * preferences of its own and keeps whatever PlayerPrefs.values the previous run left.
 */
using System.Text.RegularExpressions;
using Xunit;

// One short test per feature of the screensaver, then the rules that they rest on: each runs the scene that
// example/ builds, with preferences and input as its Main takes them, and reads what the run prints.
public class ScreenSaverTests {
    /// <summary>
    /// Console.SetOut is process-wide, so each call takes over the console from the writer before
    /// it, and this writer holds only what follows.
    /// </summary>
    static StringWriter Output() { StringWriter output = new StringWriter(); Console.SetOut(output); return output; }
    static string Run(params string[] args) { StringWriter output = Output(); Program.Main(args); return output.ToString(); }
    /// <summary>
    /// The result is the number of each "Play animation N" line in order. The tests compare later
    /// entries with clips[0], so they hold whichever clip the cycler starts on.
    /// </summary>
    static int[] Clips(string output) => Regex.Matches(output, @"Play animation (\d)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

    [Fact]
    public void StartIsWindowedForOneFrameThenFullScreenAtTheDesktopResolutionWithoutCursor() {
        string output = Run("0.1");
        Assert.Contains("0.00 fullScreen False", output);
        // Frame 1 starts at 1/60 ≈ 0.0167 seconds, which prints as "0.02".
        Assert.Contains("0.02 SetResolution 1920x1080\n0.02 fullScreen True\n0.02 showCursor False", output);
    }

    [Fact]
    public void SettingsApplyEachSavedPreference() {
        string output = Run("2", "graphics_quality=2", "music_volume=5", "camera_speed=10", "display_fps=0", "mousemove_close=1", "1.5:Mouse X");
        Assert.Contains("quality Simple\n0.00 GlowThresholdEffect enabled False\n0.00 volume 0.5", output);
        Assert.Contains("FpsCounter enabled False", output);
        Assert.Matches(@"animation \d speed 0.19999999", output);
        Assert.Contains("1.50 Quit", output);
    }

    [Fact]
    public void UnregisteredShowsTheSplashScreenAndSpaceOpensTheProductPage() {
        string output = Run("2", "1.5:Space");
        Assert.Contains("splash_screen", output);
        Assert.Contains("1.50 OpenURL http://screensaver-vendor.example/\n1.50 Quit", output);
    }

    [Fact]
    public void LoadScreenCoversTheScreenForTheFirstSecond() {
        string output = Run("1.1");
        // The load screen is centred on the 1920x1080 desktop: (1920 − 256) / 2 = 832 and (1080 −
        // 64) / 2 = 508.
        Assert.Contains("[0,0 1920x1080] load_screen_bg [832,508 256x64] load_screen", output);
        // The first screen without the load screen is at frame 60, which is 1.00 seconds.
        Assert.StartsWith("1.00", output.Split('\n').First(line => line.Contains("screen:") && !line.Contains("load_screen")));
    }

    [Fact]
    public void SplashScreenSlidesUpIntoTheCornerStaysThenSlidesDownAndIsGone() {
        string output = Run("33");
        Assert.Contains("1.00 screen: [10,10 100x20] 0 [5,1091 64x16] splash_screen", output);
        Assert.Contains("1.53 screen: [10,10 100x20] 62 [5,1059 64x16] splash_screen", output);
        Assert.Contains("31.55 screen: [10,10 100x20] 61 [5,1060 64x16] splash_screen", output);
        // This uses Matches because the escaped brackets are needed and the clock text after
        // "Clocks" depends on the wall time.
        Assert.Matches(@"32.07 screen: \[10,10 100x20\] 61 Clocks", output);
    }

    [Fact]
    public void CameraPlaysTheClipsInTurnWithACrossFade() {
        string output = Run("21");
        int[] clips = Clips(output);
        // With clips numbered 1 to 3, n % 3 + 1 is the clip after n; starting on 3, the expected
        // clips are 1 and then 2.
        Assert.Equal(new[] { clips[0] % 3 + 1, (clips[0] + 1) % 3 + 1 }, clips[1..]);
        Assert.Matches(@"9.92 Play animation \d\n9.92 screen: .* CrossFader \[0,0 1920x1080\] alpha 0.50\n", output);
        Assert.Contains("10.63 Destroy CrossFader", output);
        Assert.DoesNotContain("error", output);
        int[] afterRight = Clips(Run("32", "1.1:RightArrow"));
        // The RightArrow at 1.1 seconds moves one clip ahead early. Starting on 2, the expected
        // clips are 3, 1, 2 and then 3.
        Assert.Equal(new[] { afterRight[0] % 3 + 1, (afterRight[0] + 1) % 3 + 1, afterRight[0], afterRight[0] % 3 + 1 }, afterRight[1..]);
    }

    [Fact]
    public void ControlsChangeQualityAndAMouseButtonQuits() {
        string output = Run("3", "graphics_quality=2", "1.5:PageUp", "1.7:PageDown", "2:Mouse2");
        Assert.Contains("1.50 quality Good", output);
        Assert.Contains("1.70 quality Simple", output);
        Assert.Contains("2.00 Quit", output);
    }

    [Fact]
    public void ClockShowsTheTime() => Assert.Matches(@"Clocks \(0.97,0.05\) \d\d:\d\d:\d\d\n", Run("0.1"));

    [Fact]
    public void FpsCounterShowsTheFramesOfTheLastSecond() => Assert.Contains("1.02 screen: [10,10 100x20] 62 ", Run("1.1"));

    [Fact]
    public void LightsPlayTheirClipAtHalfSpeed() => Assert.Contains("0.00 Play lights\n0.00 lights speed 0.5", Run("0.1"));

    /// <summary>
    /// Escape at 0.9 seconds falls within Control's first second.
    /// </summary>
    [Fact]
    public void ControlIgnoresInputInItsFirstSecondAndMouseMovesWithoutMousemoveClose() => Assert.DoesNotContain("Quit", Run("2", "0.9:Escape", "1.5:Mouse Y"));

    [Fact]
    public void LeftAndRightWrapRoundTheClips() {
        int[] clips = Clips(Run("2", "1.1:RightArrow", "1.2:RightArrow", "1.3:RightArrow", "1.4:LeftArrow", "1.5:LeftArrow", "1.6:LeftArrow"));
        int first = clips[0];
        // Three steps right and then three steps left wrap both ways; starting on 1, the expected
        // clips are 2, 3, 1, 3, 2 and 1.
        Assert.Equal(new[] { first % 3 + 1, (first + 1) % 3 + 1, first, (first + 1) % 3 + 1, first % 3 + 1, first }, clips[1..]);
    }

    [Fact]
    public void MusicVolumeZeroRemovesTheCameraAudio() => Assert.Contains("volume 0\n0.00 Destroy AudioListener\n0.00 Destroy AudioSource", Run("0.1", "music_volume=0"));

    [Fact]
    public void GlowIsOnFromQualityLevelThree() => Assert.Contains("quality Good\n0.00 GlowThresholdEffect enabled True", Run("0.1", "graphics_quality=3"));

    [Fact]
    public void SetTimeFormatGivesTwelveHourClockOrNone() {
        Assert.Matches(@"Clocks \(0.97,0.05\) \d+:\d\d:\d\d [AP]M\n", Frame(1));
        Assert.DoesNotContain("Clocks", Frame(2));
    }
    static string Frame(int format) {
        StringWriter output = Output();
        Program.Build();
        // SetTimeFormat runs before the single frame, which then calls each script's Start, Update
        // and OnGUI once.
        UnityEngine.GameObject.Find("Core").GetComponent<ClockDisplay>().SetTimeFormat(format);
        UnityEngine.Player.Frame();
        return output.ToString();
    }
}
