/*
 * Each frame, gathers every touch point, plus the mouse position while the left button is held,
 * and finds the tk2dUIItems under them that are direct children of this object. Points over a
 * shown view are skipped, and no point counts until SetViewManager has been called. onHover fires
 * only for items that were not hit in the previous frame, so an item fires again only after it
 * leaves and comes back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raises onHover when a finger or the held pointer comes over a tk2dUIItem among its children,
/// once each time it enters, ignoring points over the views.
/// </summary>
public class SwipeHoverController : MonoBehaviour
{
    public event Action<tk2dUIItem> onHover;

    private ViewManager _viewManager;
    private List<tk2dUIItem> _hovered = new List<tk2dUIItem>();

    public void SetViewManager(ViewManager pViewManager)
    {
        _viewManager = pViewManager;
    }

    private void Update()
    {
        var points = new List<Vector3>();
        foreach (var touch in Input.touches)
        {
            points.Add(touch.position);
        }
        if (Input.GetMouseButton(0))
        {
            points.Add(Input.mousePosition);
        }

        var hovered = new List<tk2dUIItem>();
        foreach (var point in points)
        {
            if (_viewManager == null || _viewManager.IsOverView(point))
            {
                continue;
            }
            foreach (var hit in Physics2D.OverlapPointAll(point))
            {
                var item = hit.GetComponent<tk2dUIItem>();
                // The Contains check keeps an item that two fingers touch at once from being added
                // or raised twice in the same frame.
                if (item != null && item.transform.parent == transform && !hovered.Contains(item))
                {
                    hovered.Add(item);
                    if (!_hovered.Contains(item) && onHover != null)
                    {
                        onHover(item);
                    }
                }
            }
        }
        _hovered = hovered;
    }
}
