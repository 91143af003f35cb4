/*
 * Builds scene objects and their components in code. Obj makes a named GameObject, can parent it
 * and sets its local position. The other helpers call Obj or take an object, and add one component
 * set up from their arguments.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Small helpers the scene builders share: objects, labels, buttons and sliders as the inspector would hold them.
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        // worldPositionStays is false, so the position set next is relative to the parent; with no
        // parent it is a world position.
        if (parent != null) o.transform.SetParent(parent.transform, false);
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    public static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button b = Obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    public static Slider Sld(string name, GameObject parent, float min = 0, float max = 1)
    {
        Slider s = Obj(name, parent).AddComponent<Slider>();
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// Sizes the collider by scaling the whole transform, so children and other components on the
    /// object scale too; a default SphereCollider's radius of 0.5 at scale 3 becomes 1.5.
    /// </summary>
    public static T Box<T>(GameObject o, float x, float y, float z, bool trigger = false) where T : Collider, new()
    {
        T c = o.AddComponent<T>();
        o.transform.localScale = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return c;
    }

    public static GameObject[] Items(string name, GameObject parent, int count)
    {
        GameObject[] items = new GameObject[count];
        // Names get the index appended, e.g. "FirstBuyPointer0" and "FirstBuyPointer1"; a count of
        // 0 gives an empty array.
        for (int i = 0; i < count; i++) items[i] = Obj(name + i, parent);
        return items;
    }
}
