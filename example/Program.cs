// Does Unity's part for the screensaver: builds the scene as the prefabs hold it, with blank placeholder
// clips and textures, hands over the saved preferences and the input, and runs frames until Application.Quit
// or SECONDS of game time: dotnet run --project example -- SECONDS [PREF=VALUE ...] [SECOND:INPUT ...]
public static class Program {
    public static void Build() {
        // Player.Load clears the scene, the pending coroutines, the clock and the quit flag, so
        // Build can run again in the same process, as the tests do, and still start from frame
        // zero.
        UnityEngine.Player.Load();
        UnityEngine.GameObject core = new UnityEngine.GameObject("Core");
        // Player.Frame calls Start, Update and OnGUI on each object's components in the order they
        // were added, so this order fixes which script runs first in every frame.
        foreach (System.Type script in new[] { typeof(_Init), typeof(Settings), typeof(Control), typeof(ClockDisplay), typeof(FpsCounter), typeof(SplashScreen) }) core.AddComponent(script);
        SplashScreen screens = core.GetComponent<SplashScreen>();
        screens.load_screen = new UnityEngine.Texture2D(256, 64) { name = "load_screen" };
        screens.load_screen_bg = new UnityEngine.Texture2D(4, 4) { name = "load_screen_bg" };
        screens.splash_screen = new UnityEngine.Texture2D(64, 16) { name = "splash_screen" };
        UnityEngine.GameObject cameraObject = new UnityEngine.GameObject("Camera");
        UnityEngine.Animation clips = (UnityEngine.Animation)cameraObject.AddComponent(typeof(UnityEngine.Animation));
        // This gives three one-second clips named "animation 1" to "animation 3"; the stub keeps
        // only each clip's name and length.
        for (int i = 1; i <= 3; i++) clips.AddClip(new UnityEngine.AnimationClip { length = 1 }, "animation " + i);
        foreach (System.Type script in new[] { typeof(AnimationCycler), typeof(UnityEngine.AudioSource), typeof(UnityEngine.AudioListener), typeof(UnityEngine.GlowThresholdEffect) }) cameraObject.AddComponent(script);
        UnityEngine.Animation lights = (UnityEngine.Animation)new UnityEngine.GameObject("Lights").AddComponent(typeof(UnityEngine.Animation));
        // Setting clip makes the stub Animation.Start play "lights" in the first frame.
        lights.clip = new UnityEngine.AnimationClip { name = "lights", length = 1 };
        lights.AddClip(lights.clip, lights.clip.name);
        lights.gameObject.AddComponent(typeof(ClipSpeedSetter));
        new UnityEngine.GameObject("photo").AddComponent(typeof(UnityEngine.Renderer));
    }
    public static void Main(string[] args) {
        // Every argument after the first that contains '=' becomes a preference; Split('=', 2)
        // keeps any later '=' in the value, and a repeated key makes ToDictionary throw.
        UnityEngine.PlayerPrefs.values = args.Skip(1).Where(a => a.Contains('=')).ToDictionary(a => a.Split('=')[0], a => a.Split('=', 2)[1]);
        // "1.5:Space" becomes ["1.5", "Space"], the second at which the input is pressed and the
        // input's name.
        List<string[]> input = args.Skip(1).Where(a => !a.Contains('=')).Select(a => a.Split(':', 2)).ToList();
        float seconds = float.Parse(args[0]);
        Build();
        while (!UnityEngine.Player.quit && UnityEngine.Time.time < seconds) {
            // An input is due in the first frame whose start time is at or past its second; 1.5
            // falls on frame 90, at 90/60 = 1.5 seconds.
            List<string[]> due = input.FindAll(i => float.Parse(i[0]) <= UnityEngine.Time.time);
            input.RemoveAll(due.Contains);
            // This replaces the list each frame, so a due input is pressed for that frame only and
            // the list is empty in frames where nothing is due.
            UnityEngine.Input.pressed = due.ConvertAll(i => i[1]);
            UnityEngine.Player.Frame();
        }
    }
}
