using UnityEngine;

/// <summary>
/// Reads the pointer once handed the view manager, ignoring points over the views: a press, then
/// a swipe by the pointer's move for each frame it stays held.
/// </summary>
public abstract class PointerInput : MonoBehaviour
{
    private ViewManager _viewManager;
    private Vector3 _lastPointer;
    private bool _wasHeld;

    public void SetViewManager(ViewManager pViewManager)
    {
        _viewManager = pViewManager;
    }

    protected virtual void Update()
    {
        var pointer = Input.mousePosition;
        bool held = _viewManager != null && Input.GetMouseButton(0) && !_viewManager.IsOverView(pointer);
        if (held && !_wasHeld)
        {
            OnPress(pointer);
        }
        if (held && _wasHeld)
        {
            OnSwipe(pointer - _lastPointer);
        }
        _wasHeld = held;
        _lastPointer = pointer;
    }

    protected virtual void OnPress(Vector3 pPoint)
    {
    }

    protected virtual void OnSwipe(Vector3 pMove)
    {
    }
}
