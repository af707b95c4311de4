using Hello.Collections;
using UnityEngine;

/// <summary>
/// A pooled soap bubble: launched from a point it rises for lifeTime seconds; a pop plays for
/// popTime seconds. Either way it then returns to its pool.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class BubblePopController : BaseCharacterController
{
    public float riseSpeed = 1f;
    public float lifeTime = 6f;
    public float popTime = 0.3f;

    private PoolCollection<BubblePopController> _pool;
    private bool _isFlying;
    private bool _isPopping;
    private float _returnAt;

    public void SetPoolCollection(PoolCollection<BubblePopController> pPool)
    {
        _pool = pPool;
    }

    public void StartBubble(Vector3 pPosition)
    {
        transform.position = pPosition;
        collider2D.enabled = true;
        _isFlying = true;
        _isPopping = false;
        _returnAt = Time.time + lifeTime;
    }

    public override void StopCharacter()
    {
        base.StopCharacter();
        _isFlying = false;
    }

    /// <summary>
    /// True only for the pop that counts: false for a bubble not flying or already popping.
    /// </summary>
    public bool Pop()
    {
        if (!_isFlying || _isPopping)
        {
            return false;
        }
        _isPopping = true;
        collider2D.enabled = false;
        character.SetTrigger("Pop");
        _returnAt = Time.time + popTime;
        return true;
    }

    public void PlayBubbles()
    {
        var particles = GetComponentInChildren<ParticleSystem>() ?? gameObject.AddComponent<ParticleSystem>();
        particles.loop = false;
        particles.Play();
    }

    private void Update()
    {
        if (!_isFlying)
        {
            return;
        }
        if (!_isPopping)
        {
            transform.position += new Vector3(0f, riseSpeed * Time.deltaTime, 0f);
        }
        if (Time.time >= _returnAt && _pool != null)
        {
            _isFlying = false;
            _pool.Return(this);
        }
    }
}
