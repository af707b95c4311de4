using System;
using UnityEngine;

/// <summary>
/// A colour: a tap on it hands it to onClick.
/// </summary>
public class ChangeColorButton : MonoBehaviour
{
    public Vector2 uvOffset;
    public Action<ChangeColorButton> onClick;

    private void Awake()
    {
        this.GetOrAddComponent<tk2dUIItem>().OnClick += () =>
        {
            if (onClick != null)
            {
                onClick(this);
            }
        };
    }
}
