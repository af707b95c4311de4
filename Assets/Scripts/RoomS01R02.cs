/*
 * Find-the-creature room: five creatures are paired by index with five buttons. When a creature
 * reports a find, the previously shown creature is hidden if still visible, and the found one is
 * shown at the Found-Position marker. hasFound records each creature's first find, and the
 * objective chain reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomS01R02 : BaseRoom {

    #region Private Variables
    private ClickToFindController[] _creatures;

    private SimpleButton[] _buttons;

    private int _creaturesFound = 0;
    private FoundPlace _creatureFoundPosition;

    private Dictionary<ClickToFindController, bool> hasFound;
    #endregion

    #region Protected Variables
    private ClickToFindController _currentCreature;
    #endregion

    #region Event Handlers
    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        // The order here must match _buttons, because EnterRoom pairs them by index: Olivia with
        // button 0, Wally with button 4.
        this._creatures = new ClickToFindController[5]
        {
            this.GetElement<ClickToFindController>("*/Creatures/Olivia"),
            this.GetElement<ClickToFindController>("*/Creatures/Frank"),
            this.GetElement<ClickToFindController>("*/Creatures/Jen"),
            this.GetElement<ClickToFindController>("*/Creatures/Tina"),
            this.GetElement<ClickToFindController>("*/Creatures/Wally"),
        };

        this._buttons = new SimpleButton[5];
        this._buttons[0] = this.GetElement<SimpleButton>("Buttons/Olivia");
        this._buttons[1] = this.GetElement<SimpleButton>("Buttons/Frank");
        this._buttons[2] = this.GetElement<SimpleButton>("Buttons/Jen");
        this._buttons[3] = this.GetElement<SimpleButton>("Buttons/Tina");
        this._buttons[4] = this.GetElement<SimpleButton>("Buttons/Wally");

        this._creatureFoundPosition = this.GetElement<FoundPlace>("*/Found-Position");
    }

    public override void EnterRoom()
    {
        // The goal waits until every creature has been found, then completes after a further 1
        // second of objective time.
        this._objectiveChecker.WaitUntil(HasFoundAllCreatures);
        this._objectiveChecker.AddDelay(1f);
        this._objectiveChecker.AddAction(CompleteObjectives);

        // Rebuilt on each entry, so a re-entered room starts with nothing found.
        this.hasFound = new Dictionary<ClickToFindController, bool>();
        for (int i = 0; i < this._creatures.Length; i++)
        {
            this._creatures[i].button = this._buttons[i];
            this.hasFound.Add(_creatures[i], false);
        }

        this.ResetCreatures();
        this.ResumeRoom();
    }

    public override void LeaveRoom()
    {
        foreach (ClickToFindController ctfc in this._creatures)
        {
            ctfc.StopCharacter();
            // Clearing OnFind stops creatures from reporting into the room after it has left;
            // ResetCreatures sets it again.
            ctfc.OnFind = null;
        }
        this.PauseRoom();
    }

    protected override void Update()
    {
        base.Update();
    }
    #endregion

    #region Private Methods
    private void FindCreature(ClickToFindController pCreature)
    {
        // Only a creature that is not already HIDDEN is force-hidden.
        if (this._currentCreature != null && this._currentCreature.state != ClickToFindController.States.HIDDEN)
        {
            this._currentCreature.ForceHide();
        }

        this._currentCreature = pCreature;
        // Counts every find, a repeated one included; the goal reads hasFound, one entry a creature.
        this._creaturesFound += 1;
        pCreature.Show(this._creatureFoundPosition.transform.position);

        // After completion hasFound is no longer updated, since the objective has already been
        // met.
        if (!isCompleted)
        {
            this.hasFound[pCreature] = true;
        }
    }

    private bool HasFoundAllCreatures()
    {
        foreach (ClickToFindController creature in this._creatures)
        {
            if (!this.hasFound[creature])
            {
                return false;
            }
        }
        return true;
    }

    private void ResetCreatures()
    {
        this._creaturesFound = 0;
        foreach (ClickToFindController ctfc in this._creatures)
        {
            ctfc.StartCharacter();
            ctfc.OnFind = this.FindCreature;
        }
    }

    private bool IsAllCreaturesFound()
    {
        return this._creaturesFound == this._creatures.Length;
    }
    #endregion
}
