/// <summary>
/// Draws a full-screen load screen, and a splash image that slides up into the bottom-left corner,
/// stays for splash_timeout seconds, then slides back down. Settings sets both flags: it turns the
/// splash on for unregistered runs and turns the load screen off after startup.
/// </summary>
[System.Serializable]
public class SplashScreen : UnityEngine.MonoBehaviour {
    public float splash_timeout;
    public bool display_load_screen;
    public UnityEngine.Texture2D load_screen;
    public UnityEngine.Texture2D load_screen_bg;
    public bool display_splash_screen;
    public UnityEngine.Texture2D splash_screen;
    private float splash_screen_y;
    public SplashScreen() {
        splash_timeout = 30;
        display_load_screen = true;
        display_splash_screen = false;
        splash_screen_y = 0;
    }
    public System.Collections.IEnumerator Start() {
        // Waits until Settings sets display_splash_screen; if it is never set, the coroutine idles
        // here.
        while (!display_splash_screen) {
            yield return null;
        }
        yield return new UnityEngine.WaitForSeconds(1);
        // splash_screen_y is the downward offset from the image's resting place. Starting at twice
        // the image height puts the image below the screen, and each wait of at least 5 ms raises
        // it one pixel.
        splash_screen_y = splash_screen.height * 2;
        while (splash_screen_y > 0) {
            yield return new UnityEngine.WaitForSeconds(0.005f);
            splash_screen_y = splash_screen_y - 1;
        }
        yield return new UnityEngine.WaitForSeconds(splash_timeout);
        splash_screen_y = 0;
        while (splash_screen_y < splash_screen.height * 2) {
            yield return new UnityEngine.WaitForSeconds(0.005f);
            splash_screen_y = splash_screen_y + 1;
        }
        display_splash_screen = false;
    }
    public void OnGUI() {
        if (display_splash_screen) UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5, UnityEngine.Screen.height - splash_screen.height - 5 + splash_screen_y, splash_screen.width, splash_screen.height), splash_screen);
        if (display_load_screen) {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), load_screen_bg);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - load_screen.width / 2, UnityEngine.Screen.height / 2 - load_screen.height / 2, load_screen.width, load_screen.height), load_screen);
        }
    }
}
