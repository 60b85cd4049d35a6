/// <summary>
/// Plays this object's clips named "animation 1" to "animation N" in a loop, starting from a random
/// one, and can step forward or back on request. Each play runs in its own coroutine that remembers
/// the id it started with. When animation_id changes, an older coroutine sees the mismatch and ends
/// without advancing, so only the newest one moves on. Near the end of a clip, a screenshot of the
/// last frame is faded out over the next clip.
/// </summary>
[System.Serializable]
public class AnimationCycler : UnityEngine.MonoBehaviour {
    public float animation_speed;
    public float fade_speed;
    private int animation_id;
    public AnimationCycler() {
        animation_speed = 0.1f;
        fade_speed = 0.7f;
    }
    public void Start() {
        // Range with int arguments excludes the upper bound, so this picks from 1 to the clip
        // count inclusive; with 3 clips it gives 1, 2 or 3.
        animation_id = UnityEngine.Random.Range(1, animation.GetClipCount() + 1);
        StartCoroutine_Auto(PlayNewAnimation());
    }
    public System.Collections.IEnumerator PlayNewAnimation() {
        string clipName = "animation " + animation_id;
        int playingId = animation_id;
        animation[clipName].speed = animation_speed;
        animation.Play(clipName, UnityEngine.PlayMode.StopAll);
        while (animation_id == playingId && animation[clipName].time < animation[clipName].length - 0.01f) {
            yield return null;
        }
        if (animation_id == playingId) {
            StartCoroutine_Auto(CrossFade());
            yield return new UnityEngine.WaitForSeconds(0.01f);
            NextAnimation();
        }
    }
    public void NextAnimation() {
        animation_id = animation_id + 1;
        if (animation_id > animation.GetClipCount()) animation_id = 1;
        StartCoroutine_Auto(PlayNewAnimation());
    }
    public void LastAnimation() {
        animation_id = animation_id - 1;
        if (animation_id < 1) animation_id = animation.GetClipCount();
        StartCoroutine_Auto(PlayNewAnimation());
    }
    public System.Collections.IEnumerator CrossFade() {
        yield return new UnityEngine.WaitForEndOfFrame();
        UnityEngine.Texture2D screenshot = new UnityEngine.Texture2D(UnityEngine.Screen.width, UnityEngine.Screen.height, UnityEngine.TextureFormat.RGB24, false);
        screenshot.ReadPixels(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), 0, 0, false);
        screenshot.Apply();
        UnityEngine.GameObject fader = new UnityEngine.GameObject("CrossFader");
        fader.AddComponent(typeof(UnityEngine.GUITexture));
        fader.transform.localScale = UnityEngine.Vector3.zero;
        fader.guiTexture.pixelInset = new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
        fader.guiTexture.texture = screenshot;
        // Alpha starts at 0.51 and falls by fade_speed per second; with 0.7 the fade lasts about
        // 0.73 s.
        for (float alpha = 0.51f; alpha > 0f; alpha -= UnityEngine.Time.deltaTime * fade_speed) {
            UnityEngine.Color color = fader.guiTexture.color;
            color.a = alpha;
            fader.guiTexture.color = color;
            yield return null;
        }
        UnityEngine.Object.Destroy(fader);
        UnityEngine.Object.Destroy(screenshot);
    }
}
