using UnityEngine;

/// <summary>
/// Owns the views, children of its object, and shows or hides them.
/// </summary>
public class ViewManager : MonoBehaviour
{
    private void Awake()
    {
        // The age check comes first: the start menu's buttons look it up while they validate.
        AddView<ViewAgeVerification>();
        AddView<ViewRoomDialogue>();
        AddView<ViewRoomNavigation>();
        AddView<ViewStartMenu>();

        // The views stand apart from the rooms; each view's camera looks at it.
        transform.position = new Vector3(1000f, 0f, 0f);
    }

    private void AddView<T>() where T : View
    {
        var view = new GameObject(typeof(T).Name);
        view.transform.parent = transform;
        view.AddComponent<T>().Hide();
    }

    public T GetView<T>() where T : View
    {
        return GetComponentsInChildren<T>(true)[0];
    }

    public void AddToActiveViews<T>() where T : View
    {
        GetView<T>().Show();
    }

    public void RemoveFromActiveViews<T>() where T : View
    {
        GetView<T>().Hide();
    }

    /// <summary>
    /// True when the screen point is over an element of a shown view.
    /// </summary>
    public bool IsOverView(Vector3 pScreenPoint)
    {
        foreach (var view in GetComponentsInChildren<View>())
        {
            if (Physics2D.OverlapPoint(view.camera.ScreenToWorldPoint(pScreenPoint)) != null)
            {
                return true;
            }
        }
        return false;
    }
}
