using System;
using RenvaTra.ChainReaction;
using UnityEngine;

/// <summary>
/// Tweens its transform's localScale; a new tween replaces the one running.
/// </summary>
public class Scale : MonoBehaviour
{
    private readonly ChainReaction _chain = new ChainReaction();

    public void ScaleLocalTo(Vector3 pScale, float pDuration, Func<float, float> pEasing)
    {
        _chain.Clear();
        _chain.Add(new ChainReactionLerpEvent<Vector3>(transform.localScale, pScale, pDuration, Vector3.Lerp, pEasing, x => transform.localScale = x));
    }

    private void Update()
    {
        _chain.Update();
    }
}
