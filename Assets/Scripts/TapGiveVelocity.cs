using UnityEngine;

/// <summary>
/// A tap gives the character a push toward the tapped point; the push dies away at drag per
/// second, which carries her to that point.
/// </summary>
public class TapGiveVelocity : PointerInput
{
    public float drag = 2f;

    private Vector3 _velocity;

    protected override void OnPress(Vector3 pPoint)
    {
        _velocity += new Vector3(pPoint.x - transform.position.x, pPoint.y - transform.position.y, 0f) * drag;
    }

    protected override void Update()
    {
        base.Update();
        transform.position += _velocity * Time.deltaTime;
        _velocity = _velocity * (1f - drag * Time.deltaTime);
    }
}
