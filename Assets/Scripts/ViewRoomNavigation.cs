using Hello.Validation;
using UnityEngine;

/// <summary>
/// The navigation shown over a room: the next button (once the room is complete) and home.
/// </summary>
public class ViewRoomNavigation : View
{
    public Button nextButton;
    public Button homeButton;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        nextButton = GetElement<Button>("Next");
        nextButton.transform.localPosition = new Vector3(12f, -8f, 0f);
        homeButton = GetElement<Button>("Home");
        homeButton.transform.localPosition = new Vector3(-12f, 8f, 0f);
    }
}
