using System;
using UnityEngine;

/// <summary>
/// A hidden creature: a click on its button finds it; Show brings it to the found position for a
/// while, then it hides again where it was.
/// </summary>
public class ClickToFindController : BaseCharacterController
{
    public enum States
    {
        HIDDEN,
        SHOWING,
    }

    public States state = States.HIDDEN;
    public SimpleButton button;
    public Action<ClickToFindController> OnFind;
    public float showTime = 2f;

    private Vector3 _hidingPosition;
    private float _hideAt;

    public override void StartCharacter()
    {
        base.StartCharacter();
        _hidingPosition = transform.position;
        if (button != null)
        {
            button.onClick = pButton =>
            {
                if (OnFind != null)
                {
                    OnFind(this);
                }
            };
        }
    }

    public void Show(Vector3 pPosition)
    {
        if (state == States.HIDDEN)
        {
            _hidingPosition = transform.position;
        }
        state = States.SHOWING;
        transform.position = pPosition;
        character.SetTrigger("Show");
        _hideAt = Time.time + showTime;
    }

    public void ForceHide()
    {
        state = States.HIDDEN;
        transform.position = _hidingPosition;
    }

    protected virtual void Update()
    {
        if (state == States.SHOWING && Time.time >= _hideAt)
        {
            ForceHide();
        }
    }
}
