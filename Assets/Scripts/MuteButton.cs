/*
 * Mutes or unmutes either the music or the effects audio channel. It swaps the "muted" and
 * "unmuted" child renderers and plays a down or up sequence. The channel is chosen in Start. The
 * button state is synced from the channel's Mute flag in Start and again before each toggle.
 */
using Hello.Validation;
using CalmefenSequences;
using UnityEngine;

public class MuteButton : Button
{
	public enum State
	{
		UNMUTED,
		MUTED
	}

	public enum Channels
	{
		MUSIC,
		EFFECTS
	}
	public State state;
	public Channels channelEnum;
	public Hello.Audio.Channel channel;

	[SerializeField]
	private CalmefenSequencePlayer manualDownSequencePlayer;

	[SerializeField]
	private CalmefenSequencePlayer manualUpSequencePlayer;

	private GameObject muted;
	private GameObject unmuted;

	private ViewManager _viewManager;
	private ViewStartMenu _startMenu;



	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		manualDownSequencePlayer = this.GetElement<CalmefenSequencePlayer>("/# Sequences #/ManualDown");
		manualUpSequencePlayer = this.GetElement<CalmefenSequencePlayer>("/# Sequences #/ManualUp");

		muted = transform.Find("muted").gameObject;
		unmuted = transform.Find("unmuted").gameObject;
	}

	void Start()
	{
		// The public channel field is always overwritten here from channelEnum.
		channel = (channelEnum == Channels.MUSIC) ? Hello.Audio.Music : Hello.Audio.Effects;
		// If the serialized state already matches the channel, SetState returns early, and the
		// child renderers keep the visibility they had in the scene.
		UpdateState();
		_viewManager = GameObject.FindObjectOfType<ViewManager>();
		_startMenu = _viewManager.GetView<ViewStartMenu>();
	}

	public void SetState(State pNewState)
	{
		if (state == pNewState)
		{
			// The renderers, sequences and channel are touched only on a real change of state.
			return;
		}

		if (state == State.UNMUTED && pNewState == State.MUTED)
		{
			unmuted.renderer.enabled = false;
			muted.renderer.enabled = true;
			manualDownSequencePlayer.Play();
			channel.Mute = true;
		}
		else if (state == State.MUTED && pNewState == State.UNMUTED)
		{
			muted.renderer.enabled = false;
			unmuted.renderer.enabled = true;
			manualUpSequencePlayer.Play();
			channel.Mute = false;
		}

		state = pNewState;
	}

	protected override void OnClick()
	{
		base.OnClick();
		ToggleMuted();
	}

	private void ToggleMuted()
	{
		// Toggles from the channel's actual flag rather than the button's state; a button brought
		// out of step by something else is first brought back in step.
		UpdateState();
		if (channel.Mute)
		{
			SetState(State.UNMUTED);
		}
		else
		{
			SetState(State.MUTED);
		}
	}

	private void UpdateState()
	{
		if (channel.Mute)
		{
			SetState(State.MUTED);
		}
		else
		{
			SetState(State.UNMUTED);
		}
	}
}
