// Stand-in for the touch joystick of Unity's Standard Assets: it reads the touch that falls on its
// GUITexture's pixelInset.
using UnityEngine;

public class Joystick : MonoBehaviour {
    // x and y from -1 to 1: where the touch falls on the pad, from its centre; 0 with no touch.
    public Vector2 position {
        get {
            Touch? t = TouchOnPad();
            if (t == null) return new Vector2(0, 0);
            Rect pad = GetComponent<GUITexture>().pixelInset;
            return new Vector2((t.Value.position.x - pad.x) / pad.width * 2 - 1, (t.Value.position.y - pad.y) / pad.height * 2 - 1);
        }
    }
    public int tapCount {
        get { Touch? t = TouchOnPad(); return t == null ? 0 : t.Value.tapCount; }
    }

    Touch? TouchOnPad() {
        Rect pad = GetComponent<GUITexture>().pixelInset;
        foreach (Touch t in Input.touches)
            if (pad.Contains(t.position))
                return t;
        return null;
    }
}
