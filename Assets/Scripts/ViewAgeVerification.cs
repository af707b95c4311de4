using Hello.Validation;

/// <summary>
/// The age check in front of a link: three fingers held for timeUntilAction seconds open URL.
/// </summary>
public class ViewAgeVerification : View
{
    public string URL;

    private AgeVerificationButton _button;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        _button = GetElement<AgeVerificationButton>("AgeVerificationButton");
        _button.timeUntilAction = 3f;
    }

    public override void Show()
    {
        base.Show();
        _button.ResetAgeVerification();
    }
}
