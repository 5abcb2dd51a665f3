// Stand-in for NGUI, the engine's UI widget library, which can't be had here: only the members the
// project's code calls.
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T>
{
    private readonly List<T> items = new List<T>();

    public int size
    {
        get { return items.Count; }
    }

    public void Add(T item)
    {
        items.Add(item);
    }
}

public class UIPanel : MonoBehaviour
{
    public int startingRenderQueue = 3000;
    public BetterList<UIDrawCall> drawCalls = new BetterList<UIDrawCall>();
}

public class UIDrawCall : MonoBehaviour
{
    public UIPanel panel;

    /// <summary>
    /// This stub ignores all four arguments and leaves the draw call's panel null, whereas NGUI's
    /// Create uses them to set up the draw call.
    /// </summary>
    public static UIDrawCall Create(UIPanel panel, Material mat, Texture2D tex, Object shader)
    {
        return new GameObject("_UIDrawCall").AddComponent<UIDrawCall>();
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        GameObject child = new GameObject();
        child.parent = parent;
        parent.children.Add(child);
        return child;
    }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    void Awake()
    {
        list.Add(this);
    }
}

public class UITexture : MonoBehaviour
{
    public Texture2D mainTexture;
    public int width;
    public int height;
    public int depth;
}
