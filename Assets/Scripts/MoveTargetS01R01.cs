/*
 * Moves its transform between the position it had at Awake and points 10 units to the left, right,
 * above or below it. The moves are queued on a ChainReaction that Update ticks. Each To* method
 * clears any pending moves, may add a delay, and eases from the current position. The Snap*
 * methods jump at once and stop a BaseCharacterController on the same object if there is one.
 * ToLeft and ToRight end with SnapToAbove.
 */
using RenvaTra.ChainReaction;
using UnityEngine;

public class MoveTargetS01R01 : ValidatableGUIElement
{
	[HideInInspector]
	public Vector3 startPosition;

	protected readonly ChainReaction _chain = new ChainReaction();

	protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
	{
	}

	protected override void Awake()
	{
		base.Awake();

		// startPosition is a world position taken once, so every offset below is measured from
		// where the object sat at Awake.
		startPosition = transform.position;
	}

	public void CancelMove()
	{
		_chain.Clear();
	}

	public void ToStart(float pDuration = 1f)
	{
		// Clearing first lets a new move replace a running one; the lerp starts from wherever the
		// object is at call time.
		_chain.Clear();

		// The ease-out curve slows down as the object reaches its start.
		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition, pDuration, Vector3.Lerp, Hello.Easing.EaseOutQuad, pValue => transform.position = pValue));
	}

	public ChainReaction ToStartDelayed(float delay, float pDuration = 1)
	{
		_chain.Clear();
		_chain.AddDelay(delay);
		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition, pDuration, Vector3.Lerp, Hello.Easing.EaseOutQuad, pValue => transform.position = pValue));
		// The chain is returned so callers can append steps after the move; any later To* call
		// clears those steps as well.
		return _chain;
	}

	public void ToBelow(float pDuration = 1f)
	{
		_chain.Clear();

		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition + new Vector3(0f, -10f, 0f), pDuration, Vector3.Lerp, Hello.Easing.EaseOutQuad, pValue => transform.position = pValue));
	}

	public void ToLeft(float delay = 0, float pDuration = 1f)
	{
		_chain.Clear();
		if (delay > 0f)
		{
			_chain.AddDelay(delay);
		}
		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition + new Vector3(-10f, 0f, 0f), pDuration, Vector3.Lerp, Hello.Easing.EaseInQuad, pValue => transform.position = pValue));
		// After the exit to the left, the object is put at the above position, so a following
		// ToStart comes down from above.
		_chain.AddAction(SnapToAbove);
	}

	public void ToRight(float delay = 0, float pDuration = 1f)
	{
		_chain.Clear();
		if (delay > 0f)
		{
			_chain.AddDelay(delay);
		}
		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition + new Vector3(10f, 0f, 0f), pDuration, Vector3.Lerp, Hello.Easing.EaseInQuad, pValue => transform.position = pValue));
		_chain.AddAction(SnapToAbove);
	}

	public void ToAbove(float delay = 0, float pDuration = 1f)
	{
		_chain.Clear();
		if (delay > 0f)
		{
			_chain.AddDelay(delay);
		}
		// The -5 z offset matches SnapToAbove, so a ToAbove move ends at the same place a snap
		// would put it.
		_chain.Add(new ChainReactionLerpEvent<Vector3>(transform.position, startPosition + new Vector3(0f, 10f, -5f), pDuration, Vector3.Lerp, Hello.Easing.EaseInQuad, pValue => transform.position = pValue));
	}

	public void SnapToLeft()
	{
		transform.position = startPosition + new Vector3(-10f, 0f, 0f);
		var characterController = GetComponent<BaseCharacterController>();
		if (characterController != null)
		{
			characterController.StopCharacter();
		}
	}

	public void SnapToRight()
	{
		transform.position = startPosition + new Vector3(10f, 0f, 0f);
		var characterController = GetComponent<BaseCharacterController>();
		if (characterController != null)
		{
			characterController.StopCharacter();
		}
	}

	public void SnapToAbove()
	{
		transform.position = startPosition + new Vector3(0f, 10f, -5f);
		var characterController = GetComponent<BaseCharacterController>();
		if (characterController != null)
		{
			characterController.StopCharacter();
		}
	}

	public bool IsAtStartPosition
	{
		get
		{
			// Within 1 unit counts as at the start: an offset of (0.6, 0.6, 0) gives 0.72, which
			// is below 1.
			return (startPosition - transform.position).sqrMagnitude < 1f;
		}
	}

	private void Update()
	{
		_chain.Update();
	}

	internal void SnapToBelow()
	{
		transform.position = startPosition + new Vector3(0f, -10f, -5f);
		var characterController = GetComponent<BaseCharacterController>();
		if (characterController != null)
		{
			characterController.StopCharacter();
		}
	}
}
