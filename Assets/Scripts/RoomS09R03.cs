/*
 * Lets the player feed five characters by dragging food from the dinner table onto them. A drop is
 * accepted when the food's EdibleThing lists ALL or the preference paired with that character. On
 * acceptance the character chews, the food shrinks into it and then returns to its start, and the
 * food is marked collected. Any other drop makes the target refuse the food and sends the food
 * back. Once every EdibleThing found under the room has been collected in one visit, all
 * characters dance and CompleteObjectives is called.
 */
using System;
using System.Collections.Generic;
using RenvaTra.ChainReaction;
using Hello;
using Hello.Collections;
using UnityEngine;

public class RoomS09R03 : BaseRoom
{
    protected string[] foodNames = "BlueThingGRP,GrassGRP,PlanktonGRP,ShrimpGRP,WormsGRP".Split(',');
    protected EatFoodController[] characters;
    private MoveTargetS01R01[] moveCharacters;
    private DropElement[] dropTargets;
    private tk2dUIItem[] characterButtons;
    /// <summary>
    /// Parallel to characters, moveCharacters, dropTargets and characterButtons, all in Frank, Jen,
    /// Olivia, Tina, Wally order; entry i is the preference that character i accepts.
    /// </summary>
    private EdibleThing.PreferCharacter[] preferCharacters = new[] { EdibleThing.PreferCharacter.FRANK, EdibleThing.PreferCharacter.JEN, EdibleThing.PreferCharacter.OLIVIA, EdibleThing.PreferCharacter.TINA, EdibleThing.PreferCharacter.WALLY };

    private EdibleThing[] allEdibles;
    /// <summary>
    /// One collected flag per edible, rebuilt with every value false on each entry, so progress
    /// starts over on each visit.
    /// </summary>
    private Dictionary<EdibleThing, bool> collectedThings;
    private Dictionary<string, DragElement> dragElements;
    /// <summary>
    /// The handlers added to each character button on entry, kept so that leaving removes them.
    /// </summary>
    private Action[] clickHandlers;

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        this.characters = new[]
        {
            this.GetElement<EatFoodController>("*/Characters/FrankGRP"),
            this.GetElement<EatFoodController>("*/Characters/JenGRP"),
            this.GetElement<EatFoodController>("*/Characters/OliviaGRP"),
            this.GetElement<EatFoodController>("*/Characters/TinaGRP"),
            this.GetElement<EatFoodController>("*/Characters/WallyGRP"),
        };


        this.moveCharacters = new[]
        {
            this.GetElement<MoveTargetS01R01>("*/Characters/FrankGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/JenGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/OliviaGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/TinaGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/WallyGRP"),
        };

        this.dropTargets = new[]
        {
            this.GetElement<DropElement>("*/Characters/FrankGRP"),
            this.GetElement<DropElement>("*/Characters/JenGRP"),
            this.GetElement<DropElement>("*/Characters/OliviaGRP"),
            this.GetElement<DropElement>("*/Characters/TinaGRP"),
            this.GetElement<DropElement>("*/Characters/WallyGRP"),
        };

        this.characterButtons = new[]
        {
            this.GetElement<tk2dUIItem>("*/Characters/FrankGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/JenGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/OliviaGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/TinaGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/WallyGRP"),
        };

        // Fetches the DragElement of each named food under the table, keyed by string.
        this.dragElements = GetElements<DragElement>("*/Content/DinnerTable/DinnerTable/", foodNames);
        this.GetElements<MoveS01R01>("*/Content/DinnerTable/DinnerTable/", foodNames);

        // Gathered once at validation; every EdibleThing found here must be fed before the room
        // completes, not only the five named foods.
        this.allEdibles = GetComponentsInChildren<EdibleThing>();

        
    }

    public override void EnterRoom()
    {
        clickHandlers = new Action[characters.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            var idx = i;
            clickHandlers[i] = () => this.OnClickedCharacter(characters[idx]);
            this.characterButtons[i].OnClick += clickHandlers[i];
            this.moveCharacters[i].SnapToAbove();
                // Set with =, which replaces any earlier callback; LeaveRoom sets it back to null.
                this.dropTargets[i].onDropElement = OnDropElement;
        }

        // Food dropped on no character goes back to its start.
        this.dragElements.ForEachValue((x) => { x.DroppedOnNothing = this.OnDropElementOnNothing; });
        this.collectedThings = new Dictionary<EdibleThing, bool>();
        foreach (var item in allEdibles)
        {
            collectedThings.Add(item, false);
        }
        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            // Each character gets its own random first argument between 1 and 2.
            moveCharacters[i].ToStart(UnityEngine.Random.Range(1f, 2f));
            characters[i].StartCharacter();
        }
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        for (int i = 0; i < characters.Length; i++)
        {
            // Clears the callbacks set in EnterRoom and removes the exact click delegates stored
            // there.
            this.dropTargets[i].onDropElement = null;
            this.characterButtons[i].OnClick -= clickHandlers[i];
        }
        this.dragElements.ForEachValue((x) => { x.DroppedOnNothing = null; });
    }

    private void OnClickedCharacter(EatFoodController pCharacter)
    {
        pCharacter.Tap();
    }

    private void OnDropElement(DragElement pDragElement,DropElement pDropElement)
    {
        // Acceptance needs three lookups to succeed: an EdibleThing on the dragged object, an
        // EatFoodController on the target, and that controller's position in characters. Any
        // failure falls through to the refusal below.
        var edibleComponent = pDragElement.GetComponent<EdibleThing>();
        if (edibleComponent != null)
        {
            var character = pDropElement.GetComponent<EatFoodController>();
            if (character != null)
            {
                int characterIndex = Array.FindIndex(characters, (x) => x == character);
                if (characterIndex != -1)
                {
                    // For example, food listing only JEN is refused when dropped on Olivia (index
                    // 2, OLIVIA) and eaten when dropped on Jen (index 1, JEN). Food listing ALL is
                    // eaten by anyone.
                    if (Array.FindIndex(edibleComponent.preferCharacters, (x) => x == EdibleThing.PreferCharacter.ALL) != -1 || Array.FindIndex(edibleComponent.preferCharacters, x => x == preferCharacters[characterIndex]) != -1)
                    {
                        pDropElement.GetComponent<EatFoodController>().ChewFood();
                        var move = pDragElement.GetComponent<MoveS01R01>();
                        // Shrinks the food to 0.001 of its size while moving it to the character
                        // with argument 0.5; the chained action then sends it back to its start at
                        // full scale.
                        var chain = move.ScaleAndMoveTo(pDropElement.transform.position, Vector3.one * 0.001f, 0.5f);
                        chain.AddAction(() =>
                        {
                            move.ToStartWithScale(Vector3.one, 0.5f);
                        });
                        // Feeding the same food again leaves its flag true, so only distinct
                        // edibles count toward completion.
                        collectedThings[edibleComponent] = true;
                        // The isCompleted check skips the dance and completion once the room is
                        // marked complete.
                        if (!isCompleted && CheckEatAllThings())
                        {
                            foreach (var item in characters)
                            {
                                item.Dance();
                            }
                            CompleteObjectives();
                        }
                        // Returning here skips the refusal that follows.
                        return;
                    }
                }

            }
        }
        pDropElement.GetComponent<EatFoodController>().RefuseFood();
        pDragElement.GetComponent<MoveS01R01>().ToStart();
    }

    private void OnDropElementOnNothing(DragElement obj)
    {
        obj.GetComponent<MoveS01R01>().ToStart();
    }

    bool CheckEatAllThings()
    {
        // Returns true only when every flag is true; an empty dictionary also gives true.
        foreach (var item in collectedThings)
        {
            if (!item.Value)
            {
                return false;
            }
        }
        return true;
    }
}
