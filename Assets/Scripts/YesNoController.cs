using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A creature that nods (Yes), shakes its head (No) and wears texture variants: a look, a second
/// layer (dirt) and a variant per body part.
/// </summary>
public class YesNoController : BaseCharacterController
{
    public enum Part
    {
        TAIL,
        BODY,
        HEAD,
    }

    public float reactionTime = 1f;
    public Vector2 uvOffset;
    public Vector2 secondUvOffset;
    public Dictionary<int, Vector2> partOffsets = new Dictionary<int, Vector2>();

    private float _busyUntil;

    public bool isBusy
    {
        get { return Time.time < _busyUntil; }
    }

    public void Yes()
    {
        React("Yes");
    }

    public void No()
    {
        React("No");
    }

    private void React(string pTrigger)
    {
        character.SetTrigger(pTrigger);
        _busyUntil = Time.time + reactionTime;
    }

    public void SetUvOffset(Vector2 pOffset)
    {
        uvOffset = pOffset;
    }

    public void SetSecondUvOffset(Vector2 pOffset)
    {
        secondUvOffset = pOffset;
    }

    public void Change(Vector2 pOffset, int pPart)
    {
        partOffsets[pPart] = pOffset;
    }
}
