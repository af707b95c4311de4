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
}
