/*
 * Lets the player recolour a creature by dragging one of five colour swatches onto one of four
 * drop zones, and makes the matching Frank react. Lookups run through parallel arrays: a swatch's
 * index picks its UV offset in _uvOffsets and its Frank in _frankMap, and a drop zone's index
 * picks the part number in _dropIndex, so reordering any array breaks the pairing. Tapping the
 * creature alternates between random offsets and stepping through the offset table.
 * CompleteObjectives is called on the fourth successful drop of a visit, since EnterRoom resets
 * the counter.
 */
using System;
using RenvaTra.ChainReaction;
using Hello;
using Hello.Validation;
using UnityEngine;

public class RoomS07R03 : BaseRoom
{

    private YesNoController _creature;
    private SimpleButton _button;
    private DragElement[] _dragElements;
    private DropElement[] _dropElements;
    private Vector2[] _uvOffsets;

    private MoveTargetS01R01 moveCharacter;

    /// <summary>
    /// Part number passed to the creature's Change for each drop zone, by position in
    /// _dropElements. The head zone maps to 2, the middle legs to 1, and both side leg zones to 0,
    /// so a drop on either side passes the same part number.
    /// </summary>
    private int[] _dropIndex;

    private YesNoController[] _franks;
    /// <summary>
    /// Maps a swatch index to a Frank index, where -1 means no Frank reacts. For example,
    /// Colour4GRP (index 3) maps to 1, which is FrankGRP, and Colour3GRP (index 2) maps to -1.
    /// There are five entries for five swatches but only four Franks.
    /// </summary>
    private int[] _frankMap;

    /// <summary>
    /// Flipped on every creature tap and never reset on entry, so the random and cycling modes keep
    /// alternating across visits.
    /// </summary>
    private bool randomOrNot;

    /// <summary>
    /// Next position in _uvOffsets for the cycling mode; it also survives leaving the room.
    /// </summary>
    private int index;

    /// <summary>
    /// Successful drops in this visit; repeated drops on the same zone also count.
    /// </summary>
    private int coloredTimes;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        _creature = this.GetElement<YesNoController>("*/OliviaGRP");
        _button = this.GetElement<SimpleButton>("*/OliviaGRP");
        moveCharacter = this.GetElement<MoveTargetS01R01>("*/OliviaGRP");
        _franks = new[]
        {
            this.GetElement<YesNoController>("Creatures/FrankPurpleGRP"),
            this.GetElement<YesNoController>("Creatures/FrankGRP"),
            this.GetElement<YesNoController>("Creatures/FrankPinkGRP"),
            this.GetElement<YesNoController>("Creatures/FrankGreenGRP"),
        };
        _frankMap = new[]
        {
            0, 2, -1, 1, 3
        };
        _dragElements = new[]
        {
            this.GetElement<DragElement>("Colours/Colour1GRP"),
            this.GetElement<DragElement>("Colours/Colour2GRP"),
            this.GetElement<DragElement>("Colours/Colour3GRP"),
            this.GetElement<DragElement>("Colours/Colour4GRP"),
            this.GetElement<DragElement>("Colours/Colour5GRP"),
        };
        _dropElements = new[]
        {
            this.GetElement<DropElement>("*/DropElementHead"),
            this.GetElement<DropElement>("*/DropElementMiddleLegs"),
            this.GetElement<DropElement>("*/DropElementLeftLegs"),
            this.GetElement<DropElement>("*/DropElementRightLegs"),
        };
        _dropIndex = new int[_dropElements.Length];
        _dropIndex[0] = 2;
        _dropIndex[1] = 1;
        _dropIndex[2] = 0;
        _dropIndex[3] = 0;

        // Seven offsets, but only the first five pair with swatches in GetOffsetByElement;
        // GetRandomOffset and the cycling tap mode use all seven.
        _uvOffsets = new[]
        {
            new Vector2(0.665f, 0f),
            new Vector2(0f, -0.33f),
            new Vector2(0.666f, -0.333f),
            new Vector2(0.666f, -0.666f),
            new Vector2(0.335f, -0.325f),
            new Vector2(0.666f, -0.333f),
            new Vector2(0f, 0f),
        };
    }

    public override void AboutToLeaveRoom()
    {
        base.AboutToLeaveRoom();
        // Each Frank gets its own random first argument between 0.01 and 0.3, while the creature
        // gets 0.
        _franks.ForEach((x) => { x.gameObject.GetComponent<MoveTargetS01R01>().ToRight(UnityEngine.Random.Range(0.01f, 0.3f), 1f); });
        _creature.GetComponent<MoveTargetS01R01>().ToRight(0,1f);
    }

    public override void EnterRoom()
    {
        coloredTimes = 0;
        moveCharacter.SnapToAbove();
        _creature.StartCharacter();
        _franks.ForEach((x) =>
        {
            x.StartCharacter();
            // Franks start hidden below the scene, and RoomIsReady brings them back after a random
            // 1 to 2 delay.
            x.GetOrAddComponent<MoveS01R01>().DisappearBelowScene(false);
            // Added with += on every entry and removed again in LeaveRoom.
            x.GetComponent<SimpleButton>().onClick += OnClickFranks;
        });
        // Assigned with = rather than +=, so re-entering the room replaces this handler instead of
        // stacking a second one.
        _button.onClick = (pButton) =>
        {
            // Odd taps give each part its own random offset, so head, tail and body can differ;
            // even taps give all three parts the same offset from the table.
            randomOrNot = !randomOrNot;
            if (randomOrNot )
            {
                _creature.Change(GetRandomOffset(), (int) YesNoController.Part.HEAD);
                _creature.Change(GetRandomOffset(), (int) YesNoController.Part.TAIL);
                _creature.Change(GetRandomOffset(), (int) YesNoController.Part.BODY);
            }
            else
            {
                _creature.Change(this._uvOffsets[index], (int)YesNoController.Part.HEAD);
                _creature.Change(this._uvOffsets[index], (int)YesNoController.Part.TAIL);
                _creature.Change(this._uvOffsets[index], (int)YesNoController.Part.BODY);
                // Wraps the cycle: with seven offsets, index 6 becomes (6 + 1) % 7 = 0.
                index = (index + 1) % this._uvOffsets.Length;
            }
            // Roughly half of the taps play Yes and the rest play Tap.
            if (UnityEngine.Random.value < 0.5f)
            {
                _creature.Yes();
            }
            else
            {
                _creature.Tap();
            }
        };

        // These callbacks are also set with =, so repeated entries keep one handler each; a swatch
        // dropped outside every zone just returns.
        foreach (var item in _dropElements)
        {
            item.onDropElement = OnDropSuccess;
        }
        foreach (var dragElement in _dragElements)
        {
            dragElement.DroppedOnNothing = (pElement) =>
            {
                pElement.Return();
            };
        }
        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        moveCharacter.ToStart(1f);
        _franks.ForEach((x)=> { x.GetOrAddComponent<MoveS01R01>().ToStartFromDisappearWithDelay(UnityEngine.Random.Range(1f, 2f)); });
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        _creature.StopCharacter();
        // Only the Frank handlers are removed; the creature's button, drop and drag callbacks stay
        // assigned until the next EnterRoom overwrites them.
        _franks.ForEach((x) => { x.GetComponent<SimpleButton>().onClick -= OnClickFranks; });
    }

    private void OnDropSuccess(DragElement pDragElement,DropElement pDropElement)
    {
        // Colours the part chosen by the drop zone with the offset chosen by the swatch, then
        // calls Return on the swatch.
        _creature.Change(GetOffsetByElement(pDragElement), GetDropIndex(pDropElement));
        pDragElement.Return();
        var dropIndex = Array.FindIndex(_dragElements, (x) => (x == pDragElement));
        // A swatch that is not in _dragElements falls back to index 0, so FrankPurpleGRP reacts.
        if (dropIndex == -1)
        {
            dropIndex = 0;
        }
        var index = _frankMap[dropIndex];
        // A -1 from _frankMap means no Frank reacts; otherwise about 30% of drops play Tap and 70%
        // play Yes.
        if (index == -1)
        {

        }
        else if(UnityEngine.Random.value < 0.3f)
        {
            _franks[index].Tap();
        }
        else
        {
            _franks[index].Yes();
        }
        coloredTimes++;
        // The == 4 test fires only on the fourth drop, and the isCompleted check skips the call
        // when the room is already marked complete.
        if (!isCompleted && coloredTimes == 4)
        {
            CompleteObjectives();
        }
    }

    private Vector2 GetOffsetByElement(DragElement pElement)
    {
        for (int i = 0; i < _dragElements.Length; i++)
        {
            if (_dragElements[i] == pElement)
            {
                return this._uvOffsets[i];
            }
        }
        // An unknown swatch yields a zero offset, since Vector3.zero converts implicitly to
        // Vector2.
        return Vector3.zero;
    }

    private int GetDropIndex(DropElement pElement)
    {
        for (int i = 0; i < _dropElements.Length; i++)
        {
            if (_dropElements[i] == pElement)
            {
                return this._dropIndex[i];
            }
        }
        // An unknown drop zone falls back to part number 6.
        return 6;
    }

    private Vector2 GetRandomOffset()
    {
        // The int overload of Random.Range excludes the upper bound, so this draws from indices 0
        // to 6.
        return _uvOffsets[UnityEngine.Random.Range(0, this._uvOffsets.Length)];
    }

    private void OnClickFranks(AbstractCustomButton pButton)
    {
        // All four Franks share this handler; the clicked button's own YesNoController gets the
        // tap.
        pButton.GetComponent<YesNoController>().Tap();
    }
}
