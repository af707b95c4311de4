using System;
using Hello.Validation;
using UnityEngine;

/// <summary>
/// A validated GUI element; buttons press through the tk2dUIItem on their object.
/// </summary>
public class ValidatableGUIElement : ValidatableMonoBehaviour
{
    private bool _isBound;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        OnValidateGUIElement(pResultHandler);
    }

    protected virtual void OnValidateGUIElement(ValidationResultHandler pResultHandler)
    {
    }

    /// <summary>
    /// Hands the presses of the tk2dUIItem on this object to the hooks while this is enabled.
    /// </summary>
    protected void BindUIItem(Action pDown, Action pUp, Action pClick)
    {
        if (_isBound)
        {
            return;
        }
        _isBound = true;

        var item = this.GetOrAddComponent<tk2dUIItem>();
        item.OnDown += () => { if (enabled) pDown(); };
        item.OnRelease += () => { if (enabled) pUp(); };
        item.OnClick += () => { if (enabled) pClick(); };
    }
}
