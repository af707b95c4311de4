using System;
using UnityEngine;

/// <summary>
/// The start menu's scroll area: while its background item is pressed (a press on an item inside
/// it counts), dragging up or down scrolls the content. Value runs from 0 to 1.
/// </summary>
public class StartMenuScrollableArea : MonoBehaviour
{
    public tk2dUIItem backgroundUIItem;
    public Transform contentContainer;
    public float ContentLength = 10f;
    public float percent;

    public event Action<StartMenuScrollableArea> OnScroll;

    private bool _isDragging;
    private float _lastPointerY;

    public float Value
    {
        get { return percent; }
        set
        {
            percent = Mathf.Clamp01(value);
            contentContainer.localPosition = new Vector3(contentContainer.localPosition.x, percent * ContentLength, contentContainer.localPosition.z);
            if (OnScroll != null)
            {
                OnScroll(this);
            }
        }
    }

    private void Update()
    {
        if (!backgroundUIItem.IsPressed)
        {
            _isDragging = false;
            return;
        }
        if (_isDragging)
        {
            Value += (Input.mousePosition.y - _lastPointerY) / ContentLength;
        }
        _isDragging = true;
        _lastPointerY = Input.mousePosition.y;
    }
}
