using Hello.Validation;
using UnityEngine;

/// <summary>
/// A view of the UI, shown and hidden by the ViewManager, with its own camera.
/// </summary>
public class View : ValidatableMonoBehaviour
{
    public enum State
    {
        TRANSITIONING_IN,
        TRANSITIONING_OUT,
        SHOWING,
        HIDING,
    }

    public State state = State.HIDING;
    public Camera camera;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        camera = GetElement<Camera>("Camera");
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
        state = State.SHOWING;
    }

    public virtual void Hide()
    {
        state = State.HIDING;
        gameObject.SetActive(false);
    }
}
