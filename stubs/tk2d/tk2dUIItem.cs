// Stand-in for 2D Toolkit's tk2dUIItem and its UI manager: each frame the pointer (mouse button 0),
// as it is and through each active camera, is hit-tested against the BoxCollider2Ds of active
// items, nearest z first. Press gives OnDown;
// release gives OnRelease and, if still over the item and not Exit()ed, OnClick. An item that
// registers presses from children gets the press and release of the items below it too, after them.
// Not tk2d's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class tk2dUIItem : MonoBehaviour
{
    private static readonly List<tk2dUIItem> pressed = new List<tk2dUIItem>();
    private static bool exited;

    public bool registerPressFromChildren;

    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;
    public event Action<tk2dUIItem> OnReleaseUIItem;

    static tk2dUIItem()
    {
        Engine.BeforeUpdate += ProcessInput;
    }

    public bool IsPressed
    {
        get { return pressed.Contains(this); }
    }

    /// <summary>Cancels the current press, so its release gives no click.</summary>
    public void Exit()
    {
        if (pressed.FirstOrDefault() == this)
        {
            exited = true;
        }
    }

    private bool Hits(List<Vector2> points)
    {
        var box = GetComponent<BoxCollider2D>();
        return enabled && gameObject.activeInHierarchy && box != null && box.enabled && points.Any(box.OverlapPoint);
    }

    private static void ProcessInput()
    {
        var point = new List<Vector2> { Input.mousePosition };
        point.AddRange(Engine.sceneObjects.Where(g => !g.IsGone && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled)
            .Select(c => (Vector2)c.ScreenToWorldPoint(Input.mousePosition)));
        if (Input.GetMouseButtonDown(0))
        {
            pressed.Clear();
            exited = false;
            var hit = Engine.sceneObjects.Where(g => !g.IsGone && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<tk2dUIItem>())
                .Where(i => i.awoken && i.Hits(point))
                .OrderBy(i => i.transform.position.z).FirstOrDefault();
            for (var t = hit == null ? null : hit.transform; t != null; t = t.parent)
            {
                var item = t.GetComponent<tk2dUIItem>();
                if (item != null && (item == hit || item.registerPressFromChildren))
                {
                    pressed.Add(item);
                }
            }
            foreach (var item in pressed.ToList())
            {
                item.OnDown?.Invoke();
            }
        }
        else if (Input.GetMouseButtonUp(0) && pressed.Count > 0)
        {
            var items = pressed.ToList();
            var hit = items[0];
            bool click = !exited && hit != null && hit.Hits(point);
            pressed.Clear();
            foreach (var item in items.Where(i => i != null))
            {
                item.OnRelease?.Invoke();
                item.OnReleaseUIItem?.Invoke(item);
                if (item == hit && click)
                {
                    hit.OnClick?.Invoke();
                    hit.OnClickUIItem?.Invoke(hit);
                }
            }
        }
    }
}
