using UnityEngine;

/// <summary>
/// A Frank that ink lands on after a delay, making him sad until he is washed clean; a washing
/// with reaction plays for reactionTime seconds.
/// </summary>
public class FrankInkedController : BaseCharacterController
{
    public bool isSad;
    public Vector2 uvOffset;
    public float reactionTime = 1f;

    private float _playingUntil;
    private float _dirtyAt = float.MaxValue;

    public bool IsPlaying
    {
        get { return Time.time < _playingUntil; }
    }

    public void SetUvOffset(Vector2 pOffset)
    {
        uvOffset = pOffset;
    }

    /// <summary>
    /// Clean (or inked) at once; pAnimate plays the washing reaction.
    /// </summary>
    public void SetFrankCleanStep(bool pClean, bool pAnimate)
    {
        isSad = !pClean;
        character.SetBool("Sad", isSad);
        if (pAnimate)
        {
            character.SetTrigger("Clean");
            _playingUntil = Time.time + reactionTime;
        }
    }

    public void SetFrankDirtyDelayed(float pDelay)
    {
        _dirtyAt = Time.time + pDelay;
    }

    private void Update()
    {
        if (Time.time >= _dirtyAt)
        {
            _dirtyAt = float.MaxValue;
            SetFrankCleanStep(false, false);
        }
    }
}
