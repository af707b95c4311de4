/*
 * Lets the player drag each of five characters to the table. Pressing a character calls
 * TakeControl, releasing it calls SitDownByTable, and a click plays Tap. After each release the
 * room checks every character's sitState. Once all five are SITTING, it queues on a
 * ChainReactionRunner the completion, which comes 1.5 after the room is marked complete, and then
 * a 3 delay before all characters start swimming again. The four arrays are parallel in Olivia,
 * Jen, Frank, Tina, Wally order, so index i refers to the same character in each.
 */
using System.Collections.Generic;
using Hello.Collections;
using RenvaTra.ChainReaction;
using UnityEngine;

public class RoomS09R02 : BaseRoom
{
    protected SitByTableController[] characters;
    private MoveTargetS01R01[] moveCharacters;
    private DragElement[] dragElements;
    private tk2dUIItem[] characterButtons;

    /// <summary>
    /// Rebuilt on each entry with every character set to false. OnUpCharacter sets the released
    /// character to true, while the all-sitting test reads sitState instead.
    /// </summary>
    private Dictionary<SitByTableController, bool> satDownCharacters;

    /// <summary>
    /// The handlers added to each character button on entry, kept so that leaving removes them.
    /// </summary>
    private System.Action[] clickHandlers;
    private System.Action[] releaseHandlers;
    private System.Action[] downHandlers;

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        this.characters = new SitByTableController[]
        {
            this.GetElement<SitByTableController>("*/Characters/OliviaGRP"),
            this.GetElement<SitByTableController>("*/Characters/JenGRP"),
            this.GetElement<SitByTableController>("*/Characters/FrankGRP"),
            this.GetElement<SitByTableController>("*/Characters/TinaGRP"),
            this.GetElement<SitByTableController>("*/Characters/WallyGRP"),
        };


        this.moveCharacters = new MoveTargetS01R01[]
        {
            this.GetElement<MoveTargetS01R01>("*/Characters/OliviaGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/JenGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/FrankGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/TinaGRP"),
            this.GetElement<MoveTargetS01R01>("*/Characters/WallyGRP"),
        };

        this.dragElements = new DragElement[]
        {
            this.GetElement<DragElement>("*/Characters/OliviaGRP"),
            this.GetElement<DragElement>("*/Characters/JenGRP"),
            this.GetElement<DragElement>("*/Characters/FrankGRP"),
            this.GetElement<DragElement>("*/Characters/TinaGRP"),
            this.GetElement<DragElement>("*/Characters/WallyGRP"),
        };

        this.characterButtons = new[]
        {
            this.GetElement<tk2dUIItem>("*/Characters/OliviaGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/JenGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/FrankGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/TinaGRP"),
            this.GetElement<tk2dUIItem>("*/Characters/WallyGRP"),
        };
    }

    public override void EnterRoom()
    {
        // Fresh handler arrays are built on each visit. LeaveRoom removes the exact delegate
        // instances stored here, which -= needs because a newly created lambda would not match.
        satDownCharacters = new Dictionary<SitByTableController, bool>();
        clickHandlers = new System.Action[characters.Length];
        releaseHandlers = new System.Action[characters.Length];
        downHandlers = new System.Action[characters.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            // Each lambda captures its own copy; capturing the shared loop variable i would leave
            // every handler using characters.Length once the loop ends.
            var idx = i;

            clickHandlers[i] = () => this.OnClickedCharacter(this.characters[idx]);
            releaseHandlers[i] = () => this.OnUpCharacter(this.characters[idx]);
            downHandlers[i] = () => this.OnDownCharacter(this.characters[idx]);
            this.characterButtons[i].OnClick += clickHandlers[i];
            this.characterButtons[i].OnRelease += releaseHandlers[i];
            this.characterButtons[i].OnDown += downHandlers[i];

            this.moveCharacters[i].SnapToAbove();
            // Add throws if the same controller appears twice in characters; creating a new
            // dictionary on each visit keeps re-entry from doing so.
            this.satDownCharacters.Add(this.characters[i], false);
        }
        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        foreach (var chara in this.characters)
        {
            chara.StartCharacter();
        }

    }

    public override void LeaveRoom()
    {
        PauseRoom();
        for (int i = 0; i < characters.Length; i++)
        {
            this.characterButtons[i].OnClick -= clickHandlers[i];
            this.characterButtons[i].OnRelease -= releaseHandlers[i];
            this.characterButtons[i].OnDown -= downHandlers[i];
        }
    }

    private void OnClickedCharacter(SitByTableController pCharacter)
    {
        pCharacter.Tap();
    }
    private void OnDownCharacter(SitByTableController pCharacter)
    {
        pCharacter.TakeControl();
    }

    private void OnUpCharacter(SitByTableController pCharacter)
    {
        // Releasing a character seats it and then checks whether everyone is seated.
        pCharacter.SitDownByTable();
        satDownCharacters[pCharacter] = true;
        AreAllCharactersSitting();
    }

    private void AreAllCharactersSitting()
    {
        foreach(var chara in characters)
        {
            // Any character that is not yet SITTING ends the check with nothing queued.
            if (chara.sitState != SitByTableController.SitState.SITTING)
            {
                return;
            }
        }
        // Gets the runner, or creates it on first use.
        var chainReaction = gameObject.GetOrAddComponent<ChainReactionRunner>();
        if (!isCompleted)
        {
            // The flag is set as the chain's first step, so once that step has run, later
            // all-sitting checks skip the completion steps.
            chainReaction.chain.AddAction(() => { isCompleted = true; });
            chainReaction.chain.AddDelay(1.5f);
            chainReaction.chain.AddAction(CompleteObjectives);
        }

        // Queued on every check that finds all five seated, including after completion, so each
        // such release ends with everyone swimming again.
        chainReaction.chain.AddDelay(3f);
        chainReaction.chain.AddAction(() =>
        {
            foreach (var chara in characters)
            {
                chara.StartSwimmingAgain();
            }
        });
    }
}
