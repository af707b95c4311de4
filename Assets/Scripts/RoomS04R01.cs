/*
 * Runs hide-and-seek: the creature appears at hiding places drawn from a deck, and its OnFind
 * callback shows it at the found position. The fourth find completes the objectives. RoomIsReady
 * queues an intro on _logic that hides the creature, reveals it automatically, and after three
 * seconds hands over to a loop. That loop hides the creature again once it has been found and has
 * returned to HIDDEN. While the creature stays unfound, Update plays a hint animation and an
 * optional sound every few seconds.
 */
using Hello;
using UnityEngine;
using Hello.Validation;
using Hello.Collections;

public class RoomS04R01 : BaseRoom
{
	public AudioSetting SfxHereIAm;
	private RandomClickToFindController _creature;
	private FoundPlace _creatureFoundPosition;

	private Hello.Collections.ListDeck<HidingPlace> _deck = new Hello.Collections.ListDeck<HidingPlace>();
	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_creature = GetElement<RandomClickToFindController>("*/Creatures/Jen");
		_creature.button = GetElement<SimpleButton>("Buttons/Jen");
		_creatureFoundPosition = GetElement<FoundPlace>("*/Found-Position");
		moveCreature = GetElement<MoveTargetS01R01>("*/Creatures/Jen");
		_deck = new Hello.Collections.ListDeck<HidingPlace>();

		foreach (HidingPlace item in GetElement<Transform>("*/HidingPlaces").GetComponentsInChildren<HidingPlace>())
		{
			if (item != null)
				_deck.AddToDeck(item);
		}
	}

	private bool _isFound;
	private MoveTargetS01R01 moveCreature;

	public override void EnterRoom()
	{
		ResumeRoom();
		moveCreature.SnapToBelow();
	}

	public override void LeaveRoom()
	{
		_creature.StopCharacter();
		_creature.OnFind = null;
		PauseRoom();
	}

	private int foundPlaces;
	private bool hasRunIntroSequence;
	private float hiddenAtTime;

	protected override void Update()
	{
		base.Update();

		if (hasRunIntroSequence && !_isFound && hiddenAtTime + 3 < Time.time)
		{
			// The next hint comes 3 seconds after this offset. The int Range(1, 4) gives 1 to 3,
			// so hints repeat every 4 to 6 seconds.
			hiddenAtTime = Time.time + Random.Range(1, 4);
			_creature.FindOnlyAnimation();

			if (SfxHereIAm != null)
				SfxHereIAm.Play(0, .5f);
		}

		if (_creature != null && _creature.button != null)
			_creature.button.enabled = !_isFound;
	}

	public override void RoomIsReady()
	{
		hasRunIntroSequence = true;
		_creature.StartCharacter();
		_creature.gameObject.SetActive(true);
		_creature.OnFind = Show;
		_logic.Clear();
		_logic.AddAction(PickNewHidingPlace);
		_logic.WaitUntil(() => _creature.state == ClickToFindController.States.HIDDEN);
		// This automatic reveal also runs Show, so it counts toward the four finds.
		_logic.AddAction(Show);
		_logic.AddDelay(3);
		_logic.AddAction(ClearLogicAndHideCreature);
	}

	private void ClearLogicAndHideCreature()
	{
		_logic.Clear();
		_logic.AddAction(PickNewHidingPlace);
		_logic.WaitUntil(() => _isFound == true);
		_logic.WaitUntil(() => _creature.state == ClickToFindController.States.HIDDEN);
		// Requeueing itself keeps the hide, wait-for-find, wait-for-HIDDEN cycle going for as long
		// as the room runs.
		_logic.AddAction(ClearLogicAndHideCreature);
	}


	private void PickNewHidingPlace()
	{
		_isFound = false;
		hiddenAtTime = Time.time;
		_creature.AppearAtPosition(_deck.Draw().transform.position);
	}

	private void Show(ClickToFindController pCreatures)
	{
		Show();
	}

	private void Show()
	{
		if (++foundPlaces == 4)
		{
			CompleteObjectives();
		}
		_creature.Show(_creatureFoundPosition.transform.position);
		_isFound = true;
	}
}
