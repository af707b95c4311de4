/*
 * Lets the player recolour Frank's head, middle and tail. Dropping one of five swatches on a part
 * calls Change with that swatch's entry in _uvOffsets and the part's index. The third drop of a
 * visit completes the objectives. Tapping Frank alternates between random offsets for each of the
 * three parts and giving all three the next offset in the list.
 */
using Hello.Validation;
using UnityEngine;

/***
 * Drag and drop colours to the creature to change!
 * 
 * Have any random drag and drops count, basically 3 for his season 1 room
 * 
 **/
public class RoomS03R02 : BaseRoom
{
	private FrankChangeColorController _creature;
	private SimpleButton _button;
	private DragElement[] _dragElements;
	private DropElement[] _dropElements;

	/// <summary>
	/// This array is indexed in step with _dragElements, so Colour3GRP gives (.666, -0.333). The
	/// sixth entry has no swatch and is reached only by tapping Frank.
	/// </summary>
	private Vector2[] _uvOffsets;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		base.OnValidateComponent(pResultHandler);

		_creature = GetElement<FrankChangeColorController>("*/Creatures/FrankGRP");
		_button = GetElement<SimpleButton>("*/Creatures/FrankGRP");
		moveCharacter = GetElement<MoveTargetS01R01>("*/Creatures/FrankGRP");

		_dragElements = new DragElement[]
		{
			GetElement<DragElement>("Colours/Colour1GRP"), 
			GetElement<DragElement>("Colours/Colour2GRP"), 
			GetElement<DragElement>("Colours/Colour3GRP"),
			GetElement<DragElement>("Colours/Colour4GRP"),
			GetElement<DragElement>("Colours/Colour5GRP"),
		};
		
		_dropElements = new DropElement[]
		{
			GetElement<DropElement>("*/DropElementHead"),
			GetElement<DropElement>("*/DropElementMiddle"),
			GetElement<DropElement>("*/DropElementTail")
		};

		_uvOffsets = new Vector2[]
		{
			new Vector2(.335f, -0.325f), 
			new Vector2(.000f, -0.33f), 
			new Vector2(.666f, -0.333f),
			new Vector2(.666f, 0.333f),
			new Vector2(.665f, 00.0000f),
			new Vector2(.000f, 0.000f)
		};
	}

	private int index;
	private int colorCount;
	private MoveTargetS01R01 moveCharacter;

	private bool randomOrNot = false;

	public override void EnterRoom()
	{
		colorCount = 0;
		moveCharacter.SnapToAbove();
		
		_button.onClick = (AbstractCustomButton pButton) =>
			{
				randomOrNot = !randomOrNot;
				if(randomOrNot)
				{
					_creature.Change(GetRandomOffset(), 0);
					_creature.Change(GetRandomOffset(), 1);
					_creature.Change(GetRandomOffset(), 2);
				}
				else
				{
					_creature.Change(_uvOffsets[index], 0);
					_creature.Change(_uvOffsets[index], 1);
					_creature.Change(_uvOffsets[index], 2);
					// index wraps through all six offsets, so after entry 5 it goes back to 0. It
					// is not reset in EnterRoom, so the cycle resumes where it stopped.
					index = (index + 1) % _uvOffsets.Length;
				}
			};

		foreach (DropElement dropElement in _dropElements)
		{
			dropElement.onDropElement = OnDropSuccess;
		}

		foreach (DragElement dragElement in _dragElements)
		{
			dragElement.DroppedOnNothing = (DragElement pElement) =>
				{
					pElement.Return();
				};
		}
		ResumeRoom();
	}
	
	public override void RoomIsReady()
	{
		moveCharacter.ToStart(1);
		_creature.StartCharacter();
	}

	public override void LeaveRoom()
	{
		PauseRoom();

		_creature.StopCharacter();
	}

	private void OnDropSuccess(DragElement pDragElement, DropElement pDropElement)
	{
		colorCount++;
		// This counts drops, not distinct colours or parts, and it is reset in EnterRoom, so three
		// drops of the same swatch also complete the room.
		if(colorCount == 3)
		{
			CompleteObjectives();
		}
		_creature.Change(GetOffsetByElement(pDragElement), GetDropIndex(pDropElement));
		pDragElement.Return();
	}

	private Vector2 GetOffsetByElement(DragElement pElement)
	{
		for (int i = 0; i < _dragElements.Length; i++)
		{
			if (_dragElements[i] == pElement)
			{
				return _uvOffsets[i];
			}
		}

		// A swatch that is not in the list gets the zero offset.
		return Vector3.zero;
	}

	private int GetDropIndex(DropElement pElement)
	{
		for (int i = 0; i < _dropElements.Length; i++)
		{
			if (_dropElements[i] == pElement)
			{
				return i;
			}
		}

		// A drop element that is not in the list yields 10, which is outside the three part
		// indices.
		return 10;
	}

	private Vector2 GetRandomOffset()
	{
		// The int Range excludes its upper bound, so it picks an index from 0 to 5.
		return _uvOffsets[UnityEngine.Random.Range(0, _uvOffsets.Length)];
	}
}
