using System.Linq;
using UnityEngine;

/// <summary>
/// Jen swims with the player's drag, as far as the pointer moves, and passes through each enabled
/// ring she swims into.
/// </summary>
public class GoWithTheFlow : PointerInput
{
    private RingInTheFlow _ring;

    public void LeaveRoom()
    {
        SetViewManager(null);
        _ring = null;
    }

    protected override void OnSwipe(Vector3 pMove)
    {
        transform.position += pMove;
        var ring = Physics2D.OverlapPointAll(transform.position)
            .Select(pHit => pHit.GetComponent<RingInTheFlow>())
            .FirstOrDefault(pFound => pFound != null);
        if (ring != null && ring != _ring && ring.enabled && ring.ActivatedRing != null)
        {
            ring.ActivatedRing(ring);
        }
        _ring = ring;
    }
}
