/*
 * Runs a drumming room where the character starts drumming one second after the room is ready, and
 * a button toggles the drumming. Update ticks that delayed chain. While the dialogue view is
 * hiding, Update also turns every touch into a world-space hit test against the drum kit and
 * triggers the drum that is hit.
 */
using Hello;
using UnityEngine;
using RenvaTra.ChainReaction;

public class RoomS02R03 : BaseRoom
{
	private OliviaDrumController character;

	private Button buttonToggleDrumming;

	protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		character = GetElement<OliviaDrumController>("*/OliviaDrum");
		character.hiHatAnimator = GetElement<Animator>("*/Hihat");
		character.snareAnimator = GetElement<Animator>("*/SnareDrum");
		
		moveCharacter = GetElement<MoveTargetS01R01>("*/OliviaDrum");
		buttonToggleDrumming = GetElement<Button>("*/Button-Toggle-Drumming");
		roomCamera = GetElement<Camera>("DefaultCamera");
		_drumKit = GetComponentsInChildren<DrumAnimationButton>();
	}

	private MoveTargetS01R01 moveCharacter;

	public override void EnterRoom()
	{
		moveCharacter.SnapToAbove();
		character.StopDrumming();
		buttonToggleDrumming.onClick = (pButton) =>
		{
			character.ToggleDrumming();
		};
		
		ResumeRoom();
	}

	public override void RoomIsReady()
	{
		moveCharacter.ToStart(1);
		character.StartCharacter();
		
		// Clearing first keeps a re-entered room from queuing a second start on top of the first.
		_chain.Clear();
		_chain.AddDelay(1);
		_chain.AddAction(character.StartDrumming);
	}

	private ChainReaction _chain = new ChainReaction();

	public override void LeaveRoom()
	{
		character.StopCharacter();
		buttonToggleDrumming.onClick = null;
		
		PauseRoom();
	}

	private Camera roomCamera;
	private DrumAnimationButton[] _drumKit;


	protected override void Update()
	{
		_chain.Update();
		base.Update();

		// Touches reach the drums only when a session exists and the dialogue view is in its
		// HIDING state.
		if (session != null && session.viewManager.GetView<ViewRoomDialogue>().state == View.State.HIDING)
		{
			if (Input.touchCount > 0)
			{
				foreach (var touch in Input.touches)
				{
					// OverlapPoint returns at most one collider, so each touch triggers at most
					// one drum, while several fingers can hit several drums in the same frame.
					var collider = Physics2D.OverlapPoint(roomCamera.ScreenToWorldPoint(touch.position));
					var drum = FindDrum(collider);
					if (drum != null)
					{
						drum.Trigger();
					}
				}
			}
		}
	}

	private DrumAnimationButton FindDrum(Collider2D pCollider)
	{
		// Matches on each drum's collider and returns null when no drum owns it.
		foreach (DrumAnimationButton button in _drumKit)
		{
			if (button.collider2D == pCollider)
			{
				return button;
			}
		}

		return null;
	}
}
