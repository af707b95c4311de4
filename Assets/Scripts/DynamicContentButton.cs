/*
 * A start-menu button that, when clicked without a long drag, passes its buttonURL to the
 * age-verification view and makes that view active. Its visibility is driven by an "In" and an
 * "Out" sequence player. Show and Hide snap both players to their resting ends. TransitionIn and
 * TransitionOut play one sequence and update state; the object is deactivated when the out
 * sequence completes. Start hides it, so it stays invisible until shown.
 */
using System;
using Hello.Validation;
using CalmefenSequences;
using UnityEngine;

public class DynamicContentButton : ScrollableAreaButton
{
	public enum State
	{
		TRANSITIONING_IN,
		TRANSITIONING_OUT,
		SHOWING,
		HIDING,
	}

	public State state = State.HIDING;

	private bool visible = false;

	[SerializeField, HideInInspector]
	public CalmefenSequencePlayer inSequencePlayer { get; private set; }

	[SerializeField, HideInInspector]
	public CalmefenSequencePlayer outSequencePlayer { get; private set; }

	[HideInInspector]
	public string buttonURL;

	private ViewManager _viewManager;
	private ViewAgeVerification _viewAgeVerification;

	private void Start()
	{
		Hide();
	}

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		inSequencePlayer = ValidateCalmefenSequencePlayer("In");
		outSequencePlayer = ValidateCalmefenSequencePlayer("Out");

		buttonCollider = this.GetElement<BoxCollider2D>("*");
		var meshRenderer = this.GetElement<MeshRenderer>("*");

		_viewManager = GameObject.FindObjectOfType<ViewManager>();
		_viewAgeVerification = _viewManager.GetView<ViewAgeVerification>();
	}

	protected override void OnUp()
	{
	}

	protected override void OnDown()
	{
	}

	protected override void OnClick()
	{
		// CanClick is false when no scrollable area was found or the current drag has passed its
		// limit, so releasing after a scroll does not open the link.
		if (!CanClick())
		{
			return;
		}

		if (string.IsNullOrEmpty(buttonURL))
		{
			Debug.Log("Dynamic content has no link URL.");
		}
		else
		{
			_viewAgeVerification.URL = buttonURL;
			_viewManager.AddToActiveViews<ViewAgeVerification>();
		}
	}

	protected ViewTransitionChainEvent CreateInTransition(Animation[] pComponents)
	{
		return null;
	}

	protected ViewTransitionChainEvent CreateOutTransition(Animation[] pComponents)
	{
		return null;
	}

	public void Stop()
	{
		inSequencePlayer.Stop();
		outSequencePlayer.Stop();
	}

	public void Hide()
	{
		Stop();
		state = State.HIDING;
		// The in sequence rests at its start and the out sequence at its end, so both players are
		// left where a later TransitionIn expects them.
		inSequencePlayer.SampleStart();
		outSequencePlayer.SampleEnd();
		visible = false;
		gameObject.SetActive(false);
	}

	public void Show()
	{
		Stop();
		gameObject.SetActive(true);
		state = State.SHOWING;
		outSequencePlayer.SampleStart();
		inSequencePlayer.SampleEnd();
		visible = true;
	}

	public virtual void TransitionOut(Action pOnComplete = null)
	{
		Stop();
		visible = true;
		state = State.TRANSITIONING_OUT;
		inSequencePlayer.Stop();
		// The completion runs only when the out sequence finishes; the caller's callback runs
		// before the object is deactivated.
		outSequencePlayer.Play(delegate
		{
			visible = false;
			state = State.HIDING;

			if (pOnComplete != null)
			{
				pOnComplete();
			}

			gameObject.SetActive(false);
		});
	}

	public virtual void TransitionIn(Action pOnComplete = null)
	{
		Stop();
		gameObject.SetActive(true);
		state = State.TRANSITIONING_IN;
		visible = true;
		outSequencePlayer.Stop();
		// Sampling the start first makes the in sequence play from its beginning, even if a
		// previous transition was stopped partway.
		inSequencePlayer.SampleStart();
		inSequencePlayer.Play(delegate
		{
			state = State.SHOWING;
			if (pOnComplete != null)
			{
				pOnComplete();
			}
		});
	}
}
