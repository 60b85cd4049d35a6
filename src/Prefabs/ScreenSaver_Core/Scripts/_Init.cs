/// <summary>
/// Leaves full screen and waits a frame; outside the editor it then switches to full screen at the
/// desktop's resolution and hides the cursor.
/// </summary>
[System.Serializable]
public class _Init : UnityEngine.MonoBehaviour {
    public System.Collections.IEnumerator Start() {
        UnityEngine.Screen.fullScreen = false;
        yield return null;
        if (!UnityEngine.Application.isEditor) {
            UnityEngine.Screen.SetResolution(UnityEngine.Screen.currentResolution.width, UnityEngine.Screen.currentResolution.height, true, 0);
            UnityEngine.Screen.showCursor = false;
        }
    }
}
