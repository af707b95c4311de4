using System;
using RenvaTra.ChainReaction;
using UnityEngine;

/// <summary>
/// A MoveTargetS01R01 that also disappears below the scene and comes back, and scales while it
/// moves. A new move replaces the one running.
/// </summary>
public class MoveS01R01 : MoveTargetS01R01
{
    public void DisappearBelowScene(bool pAnimated = true)
    {
        if (pAnimated)
        {
            ToBelow();
        }
        else
        {
            SnapToBelow();
        }
    }

    /// <summary>
    /// Rises from below the scene to the start position after pDelay seconds.
    /// </summary>
    public void ToStartFromDisappearWithDelay(float pDelay)
    {
        transform.position = startPosition + new Vector3(0f, -10f, 0f);
        ToStartDelayed(pDelay);
    }

    /// <summary>
    /// The chain is returned so callers can add further steps after the move.
    /// </summary>
    public ChainReaction ScaleAndMoveTo(Vector3 pPosition, Vector3 pScale, float pDuration)
    {
        return MoveAndScale(pPosition, pScale, pDuration, Hello.Easing.EaseInQuad);
    }

    public void ToStartWithScale(Vector3 pScale, float pDuration)
    {
        MoveAndScale(startPosition, pScale, pDuration, Hello.Easing.EaseOutQuad);
    }

    private ChainReaction MoveAndScale(Vector3 pPosition, Vector3 pScale, float pDuration, Func<float, float> pEasing)
    {
        var fromPosition = transform.position;
        var fromScale = transform.localScale;
        _chain.Clear();
        _chain.Add(new ChainReactionLerpEvent<float>(0f, 1f, pDuration, Mathf.Lerp, pEasing, t =>
        {
            transform.position = Vector3.Lerp(fromPosition, pPosition, t);
            transform.localScale = Vector3.Lerp(fromScale, pScale, t);
        }));
        return _chain;
    }
}
