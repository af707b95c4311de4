/*
 * Runs a colour room for Jen where dropping any swatch on the single drop target applies the
 * swatch's offset, plays its Click trigger and sends it back. The third drop of a visit completes
 * the objectives. Tapping a colour button changes the colour without counting toward completion,
 * and tapping Jen resets her to the zero offset.
 */
using Hello;
using UnityEngine;
using Hello.Validation;

public class RoomS04R03 : BaseRoom
{
	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_creature = GetElement<JenChangeColorController>("*/Creatures/JenOrbsGRP");
		_button = GetElement<SimpleButton>("*/Creatures/JenOrbsGRP");
		_buttons = GetComponentsInChildren<ChangeColorButton>();

		// The drag and drop callbacks are wired once here rather than in EnterRoom, so they stay
		// set across visits.
		DragElement[] elements = gameObject.GetComponentsInChildren<DragElement>();
		foreach (DragElement element in elements)
		{
			element.DroppedOnNothing = (DragElement x) =>
			{
				x.Return();
			};
		}

		DropElement dropElement = gameObject.GetComponentInChildren<DropElement>();
		dropElement.onDropElement = OnDropped;
	}

	private void OnDropped(DragElement drag, DropElement target)
	{
		colorCount++;
		// colorCount is reset in EnterRoom, so each visit completes on its third drop, whichever
		// swatches are used.
		if(colorCount == 3)
		{
			CompleteObjectives();
		}

		_creature.Change(drag.GetComponentInChildren<ChangeColorButton>().uvOffset);
		drag.GetComponentInChildren<Animator>().SetTrigger("Click");
		drag.Return();
	}

	private JenChangeColorController _creature;
	private ChangeColorButton[] _buttons;
	private SimpleButton _button;

	private int colorCount;

	public override void EnterRoom()
	{
		colorCount = 0;
		_creature.StartCharacter();
		_button.onClick = (AbstractCustomButton pButton) => { _creature.Change(Vector2.zero); };
		foreach (ChangeColorButton colorButton in _buttons)
		{
			colorButton.onClick = (ChangeColorButton pButton) => { _creature.Change(pButton.uvOffset); };
		}

		// The music loops from entry until the room is left.
		_music = SfxJenMusic.Play(Hello.Audio.Effects, 0, 1);
		_music.loop = true;

		ResumeRoom();
	}
	public AudioSetting SfxJenMusic;
	private AudioSource _music;
	public override void LeaveRoom()
	{

		PauseRoom();
		_creature.StopCharacter();
		_music.Stop();
	}

	protected override void Update()
	{
		base.Update();
	}
}
