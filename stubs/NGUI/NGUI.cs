// Stand-in for NGUI (not the real library): the widgets and helpers the game's scripts call. UICamera hands the
// engine's pointer on to the object under it (hoveredObject, named by the host) as NGUI's OnPress / OnClick messages.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName = "";

    public void MakePixelPerfect() { }

    internal override string State() { return spriteName + (enabled ? "" : " hidden"); }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    public void MakePixelPerfect() { }

    internal override string State() { return "\"" + text + "\""; }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;

    internal override string State() { return mainTexture ? mainTexture.width + "x" + mainTexture.height : "empty"; }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite = "";
    public string hoverSprite = "";
    public string pressedSprite = "";
    public bool isEnabled = true;

    internal override string State() { return isEnabled ? "" : "disabled"; }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;

    // what the player typed: the input's label shows it
    public string value
    {
        get { return label.text; }
        set { label.text = value; }
    }
}

public class UIPanel : MonoBehaviour
{
    public int depth;

    internal override string State() { return "depth " + depth; }
}

public class UIDragDropContainer : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100;

    // lines the active children up, one cell apart
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * i++, 0, 0);
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    private void OnClick() { if (onClick != null) onClick(gameObject); }
    private void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public class UICamera : MonoBehaviour
{
    private static GameObject s_clsPressed;

    public static GameObject hoveredObject;

    internal static void Reset()
    {
        hoveredObject = null;
        s_clsPressed = null;
    }

    // a widget takes the pointer when it is live and, for an image button, enabled
    internal static void Notify(GameObject go, string message, object arg = null)
    {
        UIImageButton button = go.GetComponent<UIImageButton>();
        if (go.activeInHierarchy && (button == null || button.isEnabled)) Engine.Send(go, message, arg);
    }

    internal static void Dispatch()
    {
        if (Input.s_bMouseDown)
        {
            s_clsPressed = hoveredObject;
            if (s_clsPressed) Notify(s_clsPressed, "OnPress", true);
        }
        else if (Input.s_bMouseUp && s_clsPressed)
        {
            GameObject go = s_clsPressed;
            s_clsPressed = null;
            Notify(go, "OnPress", false);
            if (go == hoveredObject) Notify(go, "OnClick");
        }
    }
}
