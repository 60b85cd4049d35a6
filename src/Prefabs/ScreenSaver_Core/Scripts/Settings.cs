/// <summary>
/// Applies saved preferences at startup to the objects named "Camera" and "Core": quality and the
/// glow effect, music volume, camera animation speed, the FPS display and mouse-move closing. Each
/// setting is applied only when its key exists; otherwise the component's defaults stay. A saved
/// serial_key marks the run as registered and applies the clock format and a custom photo loaded
/// from disk. Without that key, the splash screen is shown instead. The load screen is hidden one
/// second after these steps, including any photo load.
/// </summary>
[System.Serializable]
public class Settings : UnityEngine.MonoBehaviour {
    public bool registered;
    public string product_url;
    public Settings() {
        registered = false;
        product_url = "http://screensaver-vendor.example/";
    }
    public System.Collections.IEnumerator Start() {
        UnityEngine.GameObject cameraObject = UnityEngine.GameObject.Find("Camera");
        UnityEngine.GameObject core = UnityEngine.GameObject.Find("Core");
        if (UnityEngine.PlayerPrefs.HasKey("graphics_quality")) {
            UnityEngine.QualityLevel quality = (UnityEngine.QualityLevel)UnityEngine.PlayerPrefs.GetInt("graphics_quality", 3);
            UnityEngine.QualitySettings.currentLevel = quality;
            ((UnityEngine.Behaviour)cameraObject.GetComponent("GlowThresholdEffect")).enabled = quality >= UnityEngine.QualityLevel.Good;
        }
        if (UnityEngine.PlayerPrefs.HasKey("music_volume")) {
            // Volume is stored as 0 to 10 and scaled by 0.1, so 7 becomes 0.7; in the editor it is
            // forced to 0.
            float volume = UnityEngine.PlayerPrefs.GetInt("music_volume", 10) * 0.1f;
            if (UnityEngine.Application.isEditor) volume = 0;
            cameraObject.GetComponent<UnityEngine.AudioSource>().volume = volume;
            // At zero volume the listener and the audio source are removed rather than kept
            // silent.
            if (volume == 0f) {
                UnityEngine.Object.Destroy(cameraObject.GetComponent<UnityEngine.AudioListener>());
                UnityEngine.Object.Destroy(cameraObject.GetComponent<UnityEngine.AudioSource>());
            }
        }
        if (UnityEngine.PlayerPrefs.HasKey("camera_speed")) {
            AnimationCycler cycler = cameraObject.GetComponent<AnimationCycler>();
            // camera_speed scales the default speed in fifths: with 0.1 and a saved 10, the speed
            // becomes 0.1 / 5 * 10 = 0.2.
            cycler.animation_speed = cycler.animation_speed / 5 * UnityEngine.PlayerPrefs.GetInt("camera_speed", 5);
        }
        if (UnityEngine.PlayerPrefs.HasKey("display_fps")) core.GetComponent<FpsCounter>().enabled = UnityEngine.PlayerPrefs.GetInt("display_fps", 0) != 0;
        if (UnityEngine.PlayerPrefs.HasKey("mousemove_close")) core.GetComponent<Control>().mousemove_close = UnityEngine.PlayerPrefs.GetInt("mousemove_close", 0) != 0;
        if (UnityEngine.PlayerPrefs.HasKey("serial_key")) {
            registered = true;
            if (UnityEngine.PlayerPrefs.HasKey("clock_settings")) {
                core.GetComponent<ClockDisplay>().SetTimeFormat(UnityEngine.PlayerPrefs.GetInt("clock_settings", 0));
            }
            if (UnityEngine.PlayerPrefs.HasKey("photo")) {
                string photoPath = UnityEngine.PlayerPrefs.GetString("photo");
                if (photoPath.Length > 0) {
                    UnityEngine.GameObject photo = UnityEngine.GameObject.Find("photo");
                    if (photo) {
                        UnityEngine.WWW request = new UnityEngine.WWW("file:///" + photoPath);
                        yield return request;
                        if (request.isDone && request.error == null) photo.renderer.material.mainTexture = request.texture;
                    }
                }
            }
        } else {
            core.GetComponent<SplashScreen>().display_splash_screen = true;
        }
        yield return new UnityEngine.WaitForSeconds(1);
        core.GetComponent<SplashScreen>().display_load_screen = false;
    }
}
