/// <summary>
/// After a one-second delay, quits the application on user input while mapping a few keys to
/// actions. The arrow keys step the camera's animation cycle, Page Up and Page Down change the
/// quality level, and Space opens product_url when Settings is not registered. Any other key, any
/// mouse button, or mouse movement when mousemove_close is set, ends the program.
/// </summary>
[System.Serializable]
public class Control : UnityEngine.MonoBehaviour {
    public bool mousemove_close;
    private bool update;
    public Control() {
        mousemove_close = false;
        update = false;
    }
    public System.Collections.IEnumerator Start() {
        yield return new UnityEngine.WaitForSeconds(1);
        update = true;
    }
    public void Update() {
        if (update) {
            bool quit = false;
            if (UnityEngine.Input.GetMouseButton(0)) quit = true;
            if (UnityEngine.Input.GetMouseButton(1)) quit = true;
            if (UnityEngine.Input.GetMouseButton(2)) quit = true;
            if (mousemove_close) if (UnityEngine.Input.GetAxis("Mouse X") != 0f || UnityEngine.Input.GetAxis("Mouse Y") != 0f) quit = true;
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) && !GetComponent<Settings>().registered) UnityEngine.Application.OpenURL(GetComponent<Settings>().product_url);
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftArrow)) UnityEngine.GameObject.Find("Camera").GetComponent<AnimationCycler>().LastAnimation();
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.RightArrow)) UnityEngine.GameObject.Find("Camera").GetComponent<AnimationCycler>().NextAnimation();
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.PageUp)) UnityEngine.QualitySettings.IncreaseLevel();
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.PageDown)) UnityEngine.QualitySettings.DecreaseLevel();
            // Held navigation keys are left out so they don't quit; Space is not left out, so it
            // also quits in the same frame in which it opens the page.
            if (UnityEngine.Input.anyKey && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageUp) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageDown)) quit = true;
            if (quit) UnityEngine.Application.Quit();
        }
    }
}
