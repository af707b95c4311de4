using UnityEngine;

/// <summary>
/// Wally singing at a pitch that his SwipePitchController changes, kept between minPitch and
/// maxPitch.
/// </summary>
[RequireComponent(typeof(SwipePitchController))]
public class WallySingsPitchController : BaseCharacterController
{
    public float pitch = 1f;
    public float minPitch = 0.5f;
    public float maxPitch = 2f;

    public void ChangePitch(float pAmount)
    {
        pitch = Mathf.Clamp(pitch + pAmount, minPitch, maxPitch);
        character.SetFloat("Pitch", pitch);
    }
}
