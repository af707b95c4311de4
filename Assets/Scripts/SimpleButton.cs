/// <summary>
/// A plain custom button: a click hands it to onClick.
/// </summary>
public class SimpleButton : AbstractCustomButton
{
    protected override void OnUp()
    {
    }

    protected override void OnDown()
    {
    }

    protected override void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
