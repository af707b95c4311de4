using RenvaTra.ChainReaction;
using UnityEngine;

/// <summary>
/// Flies its transform along an arc (a curve through a point arcHeight above the middle of the way)
/// and snaps back to where it stood at Awake. A new flight replaces the one running.
/// </summary>
public class MoveByCurve : MonoBehaviour
{
    public float arcHeight = 3f;

    private readonly ChainReaction _chain = new ChainReaction();
    private Vector3 _startPosition;

    private void Awake()
    {
        _startPosition = transform.position;
    }

    /// <summary>
    /// The chain is returned so callers can add steps after the arrival.
    /// </summary>
    public ChainReaction MoveTo(Vector3 pPosition, float pDuration)
    {
        var from = transform.position;
        var control = Vector3.Lerp(from, pPosition, 0.5f) + new Vector3(0f, arcHeight, 0f);
        _chain.Clear();
        _chain.Add(new ChainReactionLerpEvent<float>(0f, 1f, pDuration, Mathf.Lerp, t =>
            transform.position = Vector3.Lerp(Vector3.Lerp(from, control, t), Vector3.Lerp(control, pPosition, t), t)));
        return _chain;
    }

    public void SnapToStart()
    {
        _chain.Clear();
        transform.position = _startPosition;
    }

    private void Update()
    {
        _chain.Update();
    }
}
