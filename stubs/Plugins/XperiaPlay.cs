// Stand-in for the Sony Xperia PLAY input wrapper: the slide-out game pad (XperiaPlayInput) and the focus grid
// that moves a highlight between a page's buttons with the pad (XperiaPlayUI). The game asks for them only on an
// Xperia PLAY (ConstInstance.GetXPlayInputObject), whose pad is then slid open; its buttons reach the game as keys
// (Paladin.Util.Utility: the arrow keys, JoystickButton0 for X), and GetKeyState answers from the same keys.
using System.Collections.Generic;
using UnityEngine;

public enum XperiaEvent { A, B, C, X, Y, UP, DOWN, LEFT, RIGHT, MENU, KEYCODE_BACK, TOUCH, TOUCH_DOWN }

public class XperiaPlayInput : UnityEngine.Object
{
    public float MoveSpeed, EndMoveSpeed, StickVectorRatioX, StickVectorRatioY, StickVectorRatioMini;
    /// The aim's step a frame while an arrow is held: the pad's end speed.
    public Vector2 MovePos { get { return new Vector2(EndMoveSpeed, EndMoveSpeed); } }

    static readonly Dictionary<XperiaEvent, KeyCode> keys = new Dictionary<XperiaEvent, KeyCode>
    {
        { XperiaEvent.UP, KeyCode.UpArrow }, { XperiaEvent.DOWN, KeyCode.DownArrow },
        { XperiaEvent.LEFT, KeyCode.LeftArrow }, { XperiaEvent.RIGHT, KeyCode.RightArrow },
        { XperiaEvent.X, KeyCode.JoystickButton0 }, { XperiaEvent.A, KeyCode.JoystickButton1 },
        { XperiaEvent.B, KeyCode.JoystickButton2 }, { XperiaEvent.C, KeyCode.JoystickButton3 },
        { XperiaEvent.Y, KeyCode.JoystickButton4 }, { XperiaEvent.MENU, KeyCode.Menu }, { XperiaEvent.KEYCODE_BACK, KeyCode.Escape },
    };

    /// Whether the pad is slid open.
    public bool GetKeyboardState() { return true; }
    /// Whether a pad button is held (the touch pads are not fed).
    public bool GetKeyState(XperiaEvent key) { KeyCode code; return keys.TryGetValue(key, out code) && Input.GetKey(code); }
    public Vector2 GetLeftStickVectorPos() { return Vector2.zero; }
    public bool GetStickDownState() { return false; }
    public bool GetMoveDirectionState() { return false; }
}

/// Rows (kinds) of objects, one of which holds the highlight.
public class XperiaPlayUI
{
    class Entry { public GameObject obj; public bool enabled; }
    readonly List<List<Entry>> rows = new List<List<Entry>>();
    readonly List<int> maxIndex = new List<int>();
    bool shown;
    public int Kind, Index;
    public Color OriginalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    static readonly Color FocusColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
    public int MaxIndex { get { return Kind < maxIndex.Count ? maxIndex[Kind] : 0; } }

    public void Init() { rows.Clear(); maxIndex.Clear(); Kind = Index = 0; }
    public void Release() { ShowEffect(false); Init(); }
    public void Add(GameObject obj, int kind, int index) { Add(obj, kind, index, true); }
    public void Add(GameObject obj, int kind, int index, bool enabled)
    {
        while (rows.Count <= kind) rows.Add(new List<Entry>());
        while (rows[kind].Count <= index) rows[kind].Add(null);
        rows[kind][index] = new Entry { obj = obj, enabled = enabled };
    }
    public void SetObjectMaxKind() { while (maxIndex.Count < rows.Count) maxIndex.Add(0); }
    public void SetObjectMaxIndex(int kind) { SetObjectMaxKind(); if (kind < rows.Count) maxIndex[kind] = rows[kind].Count - 1; }
    public bool CheckObjectEnable(int kind, int index) { Entry e = Get(kind, index); return e != null && e.enabled; }
    public void ChangeObjectEnable(int kind, int index, bool enabled) { Entry e = Get(kind, index); if (e != null) e.enabled = enabled; }

    public void SetShowEffectObject(int kind, int index)
    {
        Paint(false);
        Kind = kind;
        Index = index;
        Paint(shown);
    }
    public void ShowEffect(bool show) { shown = show; Paint(show); }
    public void NextIndexShowEffectObject(bool forward)
    {
        if (Kind >= rows.Count || rows[Kind].Count == 0) return;
        int n = rows[Kind].Count, i = Index;
        for (int step = 0; step < n; step++)
        {
            i = (i + (forward ? 1 : n - 1)) % n;
            if (CheckObjectEnable(Kind, i)) { SetShowEffectObject(Kind, i); return; }
        }
    }
    public void NextKindShowEffectObject(bool forward)
    {
        if (rows.Count == 0) return;
        int k = (Kind + (forward ? 1 : rows.Count - 1)) % rows.Count;
        SetShowEffectObject(k, Mathf.Min(Index, Mathf.Max(0, rows[k].Count - 1)));
    }

    Entry Get(int kind, int index) { return kind < rows.Count && index < rows[kind].Count ? rows[kind][index] : null; }
    void Paint(bool focused)
    {
        Entry e = Get(Kind, Index);
        GUITexture t = e != null && e.obj != null ? e.obj.guiTexture : null;
        if (t != null) t.color = focused ? FocusColor : OriginalColor;
    }
}
