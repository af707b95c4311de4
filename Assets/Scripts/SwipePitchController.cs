using UnityEngine;

/// <summary>
/// Swiping up raises and swiping down lowers the character's pitch, by pitchPerUnit for each unit.
/// </summary>
public class SwipePitchController : PointerInput
{
    public float pitchPerUnit = 0.1f;

    protected override void OnSwipe(Vector3 pMove)
    {
        GetComponent<WallySingsPitchController>().ChangePitch(pMove.y * pitchPerUnit);
    }
}
