using System;
using CalmefenSequences;
using UnityEngine;

/// <summary>
/// A button pressed through the tk2dUIItem on its object; a click hands it to onClick.
/// </summary>
public class Button : ValidatableGUIElement
{
    public Action<Button> onClick;

    protected BoxCollider2D buttonCollider;

    protected virtual void OnEnable()
    {
        BindUIItem(OnDown, OnUp, OnClick);
    }

    protected virtual void OnDown()
    {
    }

    protected virtual void OnUp()
    {
    }

    protected virtual void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    protected CalmefenSequencePlayer ValidateCalmefenSequencePlayer(string pName)
    {
        return GetElement<CalmefenSequencePlayer>(pName);
    }
}
