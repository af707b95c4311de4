/*
 * Each frame it measures how far this object moved since the last frame. While its
 * SpongeController is dragging, it cleans each CleanableItem and CleanController whose collider
 * holds its position by that distance times cleanPerUnit.
 */
using UnityEngine;

/// <summary>
/// Cleans what the dragged sponge is swiped over, by the distance it moves.
/// </summary>
public class SwipeCleanController : MonoBehaviour
{
    public float cleanPerUnit = 0.1f;

    private ViewManager _viewManager;
    private Vector3 _lastPosition;

    public void SetViewManager(ViewManager pViewManager)
    {
        _viewManager = pViewManager;
        _lastPosition = transform.position;
    }

    private void Update()
    {
        var sponge = GetComponent<SpongeController>();
        float moved = (transform.position - _lastPosition).magnitude;
        // This is stored before the early return, so movement during frames without a drag never
        // carries into a later drag.
        _lastPosition = transform.position;
        if (_viewManager == null || sponge == null || !sponge.isDragging || moved <= 0f)
        {
            return;
        }

        foreach (var hit in Physics2D.OverlapPointAll(transform.position))
        {
            var item = hit.GetComponent<CleanableItem>();
            if (item != null)
            {
                // Moving 2 units in one frame at 0.1 per unit cleans 0.2.
                item.Clean(moved * cleanPerUnit);
            }
            var character = hit.GetComponent<CleanController>();
            if (character != null)
            {
                character.Clean(moved * cleanPerUnit);
            }
        }
    }
}
