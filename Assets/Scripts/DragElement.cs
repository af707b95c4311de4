/*
 * A press records the start position and the grab offset, and Update then carries the object with
 * the pointer. A release restores the starting depth before looking under the pointer for a drop
 * target. A handler may call Return afterwards to undo the move.
 */
using System;
using UnityEngine;

/// <summary>
/// Follows the pointer while its tk2dUIItem is pressed, DragOffsetZ nearer the camera. On release
/// it is dropped on the DropElement under the pointer, else on nothing.
/// </summary>
public class DragElement : MonoBehaviour
{
    public float DragOffsetZ;
    public Action<DragElement> DroppedOnNothing;

    private bool _isDragging;
    private Vector3 _dragStart;
    private Vector3 _grabOffset;

    private void Awake()
    {
        var item = this.GetOrAddComponent<tk2dUIItem>();
        item.OnDown += BeginDrag;
        item.OnRelease += Drop;
    }

    private void BeginDrag()
    {
        // A running MoveTargetS01R01 move is cancelled so it does not fight the drag.
        var move = GetComponent<MoveTargetS01R01>();
        if (move != null)
        {
            move.CancelMove();
        }
        _isDragging = true;
        _dragStart = transform.position;
        // The offset keeps the grabbed point under the pointer. For example, an object at (5,3)
        // and a pointer at (4,1) give an offset of (1,2); a pointer at (6,1) then puts the object
        // at (7,3).
        _grabOffset = _dragStart - PointerPosition;
    }

    private static Vector3 PointerPosition
    {
        get { return new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f); }
    }

    private void Update()
    {
        if (_isDragging)
        {
            FollowPointer(_dragStart.z - DragOffsetZ);
        }
    }

    private void FollowPointer(float pZ)
    {
        var position = PointerPosition + _grabOffset;
        transform.position = new Vector3(position.x, position.y, pZ);
    }

    private void Drop()
    {
        _isDragging = false;
        FollowPointer(_dragStart.z);

        foreach (var hit in Physics2D.OverlapPointAll(PointerPosition))
        {
            var dropElement = hit.GetComponent<DropElement>();
            // The object's own collider is skipped. The first other DropElement hit takes the drop
            // even with no handler set, and DroppedOnNothing is then not called.
            if (dropElement != null && hit.gameObject != gameObject)
            {
                if (dropElement.onDropElement != null)
                {
                    dropElement.onDropElement(this, dropElement);
                }
                return;
            }
        }

        if (DroppedOnNothing != null)
        {
            DroppedOnNothing(this);
        }
    }

    /// <summary>
    /// Back to where the last drag began.
    /// </summary>
    public void Return()
    {
        transform.position = _dragStart;
    }
}
