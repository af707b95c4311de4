using Hello.Validation;

/// <summary>
/// The story text shown over a room.
/// </summary>
public class ViewRoomDialogue : View
{
    private tk2dTextMesh _text;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        _text = GetElement<tk2dTextMesh>("Text");
    }

    public void UpdateFont()
    {
        _text.font = Globalizer.CurrentFontNormal.data;
        _text.Commit();
    }
}
