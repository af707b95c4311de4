/*
 * Runs a drag-and-drop room where each draggable item must be dropped onto the character group.
 * OnValidateComponent looks up the scene pieces and gives every draggable a MoveS01R01 so it can
 * be sent back. EnterRoom wires the click, drop and dropped-on-nothing callbacks, and LeaveRoom
 * unwires them. itemsOnTina is the shared state: drops add to it, misses remove from it, and its
 * size compared with the number of draggables decides completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hello;
using Hello.Validation;
using UnityEngine;

public class RoomS05R01 : BaseRoom
{
    public AudioSetting SfxTinaDropItem;
    public AudioSetting SfxTinaComplete;
    private DropElement dropTarget;
    private tk2dUIItem characterButton;
    private EdibleThing[] allTastyEdibles;
    private DragElement[] dragElements;
    /// <summary>
    /// Distinct drag elements currently resting on the character; list order sets each item's
    /// depth, and Count drives completion.
    /// </summary>
    private List<DragElement> itemsOnTina = new List<DragElement>();
    private MoveTargetS01R01 moveCharacter;
    private Dictionary<EdibleThing, bool> collectedThings;
    private TinaFrontController character;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        moveCharacter = GetElement<MoveTargetS01R01>("*/TinaGRP");
        dropTarget = GetElement<DropElement>("*/TinaGRP");
        characterButton = GetElement<tk2dUIItem>("*/TinaGRP");
        character = GetElement<TinaFrontController>("*/TinaGRP");
        dragElements = GetComponentsInChildren<DragElement>();

        dragElements.ForEach(x =>
        {
            // Each draggable needs a MoveS01R01 because OnDropElementOnNothing calls ToStart on it
            // to send it back.
            x.gameObject.GetOrAddComponent<MoveS01R01>();
            x.DragOffsetZ = 2f;
        });

    }
    public override void EnterRoom()
    {
        characterButton.OnClick += OnClickedCharacter;
        moveCharacter.SnapToAbove();
        dropTarget.onDropElement = OnDropElement;

        dragElements.ForEach(x => x.DroppedOnNothing = OnDropElementOnNothing);
        collectedThings = new Dictionary<EdibleThing, bool>();

        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        moveCharacter.ToStart(1f);
        character.StartCharacter();
    }

    public override void LeaveRoom()
    {
        PauseRoom();

        dropTarget.onDropElement = null;
        characterButton.OnClick -= OnClickedCharacter;
        dragElements.ForEach(x => x.DroppedOnNothing = null);
    }

    void OnClickedCharacter()
    {
        character.Tap();
    }

    void OnDropElement(DragElement pDragElement, DropElement pDropElement)
    {
        // Keeps the list distinct, so dropping an already placed item again does not inflate the
        // count used for completion.
        if(!itemsOnTina.Contains(pDragElement))
        {
            itemsOnTina.Add(pDragElement);
        }

        for(var i = 0; i < itemsOnTina.Count; i++)
        {
            // Re-spreads every item in depth by list order, one third of a unit apart: index 0
            // gets z -3, index 1 gets -2.667, and index 3 gets -2.
            itemsOnTina[i].transform.SetLocalPositionZ(-3 + (i / 3f));
        }

        character.Tap();

        // Completion needs every draggable on the character at once; the isCompleted guard makes
        // it fire once, and other drops play the drop sound instead.
        if (!isCompleted && itemsOnTina.Count == dragElements.Length)
        {
            if (SfxTinaComplete != null)
                SfxTinaComplete.Play(0, 1);

            CompleteObjectives();
        }
        else
        {
            if (SfxTinaDropItem != null)
                SfxTinaDropItem.Play(0, 1);
        }
    }

    void OnDropElementOnNothing(DragElement obj)
    {
        // An item dropped away from the character leaves the set and returns to its start, so it
        // no longer counts toward completion.
        itemsOnTina.Remove(obj);
        obj.GetComponent<MoveS01R01>().ToStart();
    }
}
