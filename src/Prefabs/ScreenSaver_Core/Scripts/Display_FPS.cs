/// <summary>
/// Counts frames and, once more than a second has passed since the last sample, stores the count as
/// fps, which OnGUI draws at the top left.
/// </summary>
[System.Serializable]
public class FpsCounter : UnityEngine.MonoBehaviour {
    private float fps;
    private float oldtime;
    private float frames;
    public void Update() {
        frames += 1;
        if (UnityEngine.Time.time > oldtime + 1) {
            fps = frames;
            frames = 0;
            oldtime = UnityEngine.Time.time;
        }
    }
    public void OnGUI() => UnityEngine.GUI.Label(new UnityEngine.Rect(10, 10, 100, 20), UnityEngine.Mathf.Ceil(fps).ToString());
}
