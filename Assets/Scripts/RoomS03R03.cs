/*
 * Sets up a music room with four creatures, each given its own looping track and its own button.
 * The creature, button and track arrays are parallel, so index i pairs a creature with button i
 * and track i. The tracks are also registered on a ResourceDependency during validation. Entering
 * the room starts every track and creature, RoomIsReady brings the creatures in one after another,
 * and AboutToLeaveRoom sends them all to the right.
 */
using Hello.Validation;
using UnityEngine;
/***
 * Frank Music
 *
 * They just play together, each creature puts in a unique sound
 * 
 **/
public class RoomS03R03 : BaseRoom
{
	private ToggleMusicController[] _creatures;
	private SimpleButton[] _buttons;
	/// <summary>
	/// The order must match _creatures and _buttons. EnterRoom reads characterTracks[i] for
	/// creature i, so having fewer than four entries would throw.
	/// </summary>
	private string[] characterTracks =  new [] {
		AudioDatabase.Sfx_FishJam_FishJam_1,
		AudioDatabase.Sfx_FishJam_FishJam_2,
		AudioDatabase.Sfx_FishJam_FishJam_3,
		AudioDatabase.Sfx_FishJam_FishJam_4 };

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_creatures = new ToggleMusicController[] {
			GetElement<ToggleMusicController>("*/Creatures/FrankGreenGRP"),
			GetElement<ToggleMusicController>("*/Creatures/FrankGRP"),
			GetElement<ToggleMusicController>("*/Creatures/FrankPurpleGRP"),
			GetElement<ToggleMusicController>("*/Creatures/FrankPinkGRP")
		};

		_buttons = new SimpleButton[] {
			GetElement<SimpleButton>("*/Creatures/FrankGreenGRP"),
			GetElement<SimpleButton>("*/Creatures/FrankGRP"),
			GetElement<SimpleButton>("*/Creatures/FrankPurpleGRP"),
			GetElement<SimpleButton>("*/Creatures/FrankPinkGRP")
		};


		GetElement<MoveTargetS01R01>("*/Creatures/FrankGreenGRP");
		GetElement<MoveTargetS01R01>("*/Creatures/FrankGRP");
		GetElement<MoveTargetS01R01>("*/Creatures/FrankPurpleGRP");
		GetElement<MoveTargetS01R01>("*/Creatures/FrankPinkGRP");

		ResourceDependency dependency = gameObject.GetOrAddComponent<ResourceDependency>();
		if(dependency != null)
		{
			dependency.Set(characterTracks);
		}
	}

	public override void EnterRoom()
	{
		for (int i = 0; i < _creatures.Length; i++)
		{
			AudioSetting audioSetting = Loader.Get<AudioSetting>(characterTracks[i]);
			AudioSource source = audioSetting.Play(Hello.Audio.Effects, 0, 1);
			// Each source loops and is handed to its creature's controller.
			source.loop = true;
			_creatures[i].audioSource = source;

			_creatures[i].button = _buttons[i];

			MoveTargetS01R01 moveCharacter = _creatures[i].GetComponent<MoveTargetS01R01>();
			moveCharacter.SnapToAbove();
			_creatures[i].StartCharacter();
		}

		ResumeRoom();
	}

	public override void RoomIsReady()
	{
		for (int i = 0; i < _creatures.Length; i++)
		{
			MoveTargetS01R01 moveCharacter = _creatures[i].GetComponent<MoveTargetS01R01>();
			// The arrivals are staggered: creature 0 moves at once and creature 3 after 0.9
			// seconds.
			moveCharacter.ToStartDelayed(i * 0.3f, 1);
		}
	}

	public override void AboutToLeaveRoom()
	{
		for (int i = 0; i < _creatures.Length; i++)
		{
			_creatures[i].GetComponent<MoveTargetS01R01>().ToRight(0, 1);
		}
	}

	public override void LeaveRoom()
	{
		PauseRoom();
		for (int i = 0; i < _creatures.Length; i++)
		{
			_creatures[i].StopCharacter();
		}
	}

}
