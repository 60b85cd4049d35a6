/// <summary>
/// Shows the current local time as GUI text near the bottom-right corner and refreshes it every
/// frame with time_format. Settings calls SetTimeFormat to choose a 24-hour or 12-hour format with
/// an AM/PM designator. Code 2 disables this component, which stops the refresh.
/// </summary>
[System.Serializable]
public class ClockDisplay : UnityEngine.MonoBehaviour {
    public string time_format;
    public UnityEngine.Font clocks_font;
    public UnityEngine.Material clocks_material;
    private UnityEngine.GameObject clocks;
    public ClockDisplay() => time_format = "HH:mm:ss";
    public void Start() {
        clocks = new UnityEngine.GameObject("Clocks");
        // GUIText positions are in viewport units, so 0.97, 0.05 sits near the right and bottom
        // edges.
        clocks.transform.position = new UnityEngine.Vector3(0.97f, 0.05f, 0f);
        clocks.AddComponent(typeof(UnityEngine.GUIText));
        clocks.guiText.anchor = UnityEngine.TextAnchor.MiddleRight;
        clocks.guiText.alignment = UnityEngine.TextAlignment.Right;
        clocks.guiText.font = clocks_font;
        clocks.guiText.material = clocks_material;
    }
    public void Update() {
        if (clocks.guiText) clocks.guiText.text = System.DateTime.Now.ToString(time_format);
    }
    public void SetTimeFormat(int format) {
        if (format == 0) time_format = "HH:mm:ss";
        if (format == 1) time_format = "h:mm:ss tt";
        if (format == 2) enabled = false;
    }
}
