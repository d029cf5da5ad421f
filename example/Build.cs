using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Small helpers that lay out scene objects in code, as the engine's scene files would.</summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static GameObject At(GameObject g, float x, float y) { g.transform.position = new Vector3(x, y, g.transform.position.z); return g; }

    /// <summary>A UI object: a screen rectangle centred at (x, y) pixels, w by h.</summary>
    public static GameObject Ui(string name, GameObject parent, float x, float y, float w, float h, params Type[] components)
    {
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.position = new Vector3(x, y, 0f);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    public static T Add<T>(GameObject g, Action<T> init = null) where T : Component
    {
        T c = g.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    /// <summary>A box collider of the given size on a layer.</summary>
    public static BoxCollider2D Box(GameObject g, float w, float h, int layer = 0, bool trigger = false)
    {
        g.layer = layer;
        var b = g.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        b.isTrigger = trigger;
        return b;
    }

    public static void OnClick(GameObject button, UnityAction action) { (button.GetComponent<Button>() ?? button.AddComponent<Button>()).onClick.AddListener(action); }
}

/// <summary>Stands in for the game's animation assets: when an Animator parameter changes (and at start) it shows its
/// targets if the parameter has its value, else hides them; a script may hide or show a target in between.</summary>
public class ShowWhen : MonoBehaviour
{
    public Animator animator;
    public string parameter;
    public int value = 1;
    public bool isBool;
    public GameObject[] targets = new GameObject[0];
    int last = int.MinValue;

    public static ShowWhen On(Animator animator, string parameter, int value, bool isBool, params GameObject[] targets)
    {
        var s = animator.gameObject.AddComponent<ShowWhen>();
        s.animator = animator; s.parameter = parameter; s.value = value; s.isBool = isBool; s.targets = targets;
        return s;
    }

    void Start() { LateUpdate(); }

    void LateUpdate()
    {
        if (animator == null) return;
        int current = isBool ? (animator.GetBool(parameter) ? 1 : 0) : animator.GetInteger(parameter);
        if (current == last) return;
        last = current;
        foreach (GameObject t in targets) if (t != null && t.activeSelf != (current == value)) t.SetActive(current == value);
    }
}

/// <summary>A text field: typing sets its text and ends the edit, as the engine's input field does.</summary>
public class TextField : MonoBehaviour
{
    public Text textComponent;
    public UnityEvent onEndEdit = new UnityEvent();
}
