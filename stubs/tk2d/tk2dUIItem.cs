// Stand-in for 2D Toolkit's tk2dUIItem and its UI manager: each frame the pointer (mouse button 0)
// is hit-tested against the BoxCollider2Ds of active items, nearest z first. Press gives OnDown;
// release gives OnRelease and, if still over the item and not Exit()ed, OnClick. Not tk2d's code.
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class tk2dUIItem : MonoBehaviour
{
    private static tk2dUIItem pressed;
    private static bool exited;

    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnDownUIItem;
    public event Action<tk2dUIItem> OnClickUIItem;
    public event Action<tk2dUIItem> OnReleaseUIItem;

    static tk2dUIItem()
    {
        Engine.BeforeUpdate += ProcessInput;
    }

    public bool IsPressed
    {
        get { return pressed == this && !exited; }
    }

    /// <summary>Cancels the current press, so its release gives no click.</summary>
    public void Exit()
    {
        if (pressed == this)
        {
            exited = true;
        }
    }

    private bool Hits(Vector2 point)
    {
        var box = GetComponent<BoxCollider2D>();
        return enabled && gameObject.activeInHierarchy && box != null && box.enabled && box.OverlapPoint(point);
    }

    private static void ProcessInput()
    {
        Vector2 point = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            pressed = Engine.sceneObjects.Where(g => !g.IsGone && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<tk2dUIItem>())
                .Where(i => i.awoken && i.Hits(point))
                .OrderBy(i => i.transform.position.z).FirstOrDefault();
            exited = false;
            if (pressed != null)
            {
                pressed.OnDown?.Invoke();
                pressed.OnDownUIItem?.Invoke(pressed);
            }
        }
        else if (Input.GetMouseButtonUp(0) && pressed != null)
        {
            var item = pressed;
            bool click = !exited && item.Hits(point);
            pressed = null;
            if (item == null)
            {
                return;
            }
            item.OnRelease?.Invoke();
            item.OnReleaseUIItem?.Invoke(item);
            if (click)
            {
                item.OnClick?.Invoke();
                item.OnClickUIItem?.Invoke(item);
            }
        }
    }
}
