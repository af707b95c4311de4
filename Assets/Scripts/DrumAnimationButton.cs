/*
 * Fires an Animator trigger on a child object when Trigger is called, and ignores further calls
 * for 0.45 seconds. The pointer callbacks are empty, and validation reports an error when no child
 * Animator is found.
 */
using UnityEngine;

public class DrumAnimationButton : AbstractCustomButton
{
	public string triggerId = "HitDrum";

	private Animator _animator;

	private float _triggerDelay;

	protected override void OnValidateGUIElement(Hello.Validation.ValidationResultHandler pResultHandler)
	{
		_animator = GetComponentInChildren<Animator>();

		if (_animator == null)
		{
			// ReSharper disable once RedundantAssignment
			var validationResult = new Hello.Validation.ValidationResult(false, "You need to implement an Animator as a child", this);
			pResultHandler(validationResult);
		}
	}

	protected override void OnUp()
	{
	}

	protected override void OnDown()
	{
	}

	protected override void OnClick()
	{
	}

	private void Update()
	{
		if (_triggerDelay > 0f)
		{
			_triggerDelay -= Time.deltaTime;
		}
	}

	public void Trigger()
	{
		if (_triggerDelay > 0f)
		{
			return;
		}

		_animator.SetTrigger(triggerId);
		// Update subtracts frame time from this cooldown, so Trigger works again once it drops to
		// zero or below.
		_triggerDelay = 0.45f;
	}
}
