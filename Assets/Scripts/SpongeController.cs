using UnityEngine;

/// <summary>
/// A sponge or toothbrush that follows the pointer while it is pressed, except over the views.
/// </summary>
public class SpongeController : MonoBehaviour
{
    public bool isDragging;

    private ViewManager _viewManager;

    public void SetViewManager(ViewManager pViewManager)
    {
        _viewManager = pViewManager;
        var item = this.GetOrAddComponent<tk2dUIItem>();
        item.OnDown -= BeginDrag;
        item.OnDown += BeginDrag;
    }

    private void BeginDrag()
    {
        isDragging = true;
    }

    private void Update()
    {
        isDragging = isDragging && Input.GetMouseButton(0);
        if (isDragging && !_viewManager.IsOverView(Input.mousePosition))
        {
            transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z);
        }
    }
}
