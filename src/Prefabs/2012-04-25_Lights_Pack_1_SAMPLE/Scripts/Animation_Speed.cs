/// <summary>
/// Once, at start, sets the playback speed of this object's default animation clip to
/// animation_speed, which defaults to 0.5.
/// </summary>
[System.Serializable]
public class ClipSpeedSetter : UnityEngine.MonoBehaviour {
    public float animation_speed;
    public ClipSpeedSetter() => animation_speed = 0.5f;
    public void Start() => animation[animation.clip.name].speed = animation_speed;
}
