using System;

/// <summary>
/// A button whose subclass decides what press, release and click do, through the tk2dUIItem on
/// its object.
/// </summary>
public abstract class AbstractCustomButton : ValidatableGUIElement
{
    public Action<AbstractCustomButton> onClick;

    private void OnEnable()
    {
        BindUIItem(OnDown, OnUp, OnClick);
    }

    protected abstract void OnUp();

    protected abstract void OnDown();

    protected abstract void OnClick();
}
