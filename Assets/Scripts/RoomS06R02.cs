/*
 * Runs a cleaning room in which the character sneezes onto snot places and a sponge wipes them
 * clean. EnterRoom finds the snot places and gives each cleanable one a callback that makes a sad
 * character happy once all places are clean. Update polls every frame and completes the objectives
 * once the character has sneezed at least once and no place is still dirty.
 */
using Hello.Validation;
using UnityEngine;

public class RoomS06R02 : BaseRoom
{
    private tk2dUIItem characterButton;
    private WallySneezeController character;
    private MoveTargetS01R01 moveCharacter;
    private SwipeCleanController swipeCleanController;
    private SpongeController sponge;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        characterButton = GetElement<tk2dUIItem>("*/WallyGRP");
        character = GetElement<WallySneezeController>("*/WallyGRP");
        moveCharacter = GetElement<MoveTargetS01R01>("*/WallyGRP");

        sponge = GetElement<SpongeController>("*/SpongeGRP");
        swipeCleanController = GetElement<SwipeCleanController>("*/SpongeGRP");
    }

    public override void EnterRoom()
    {
        character.snotPlaceHandler = GetElement<SnotPlaceHandler>("*/SnotPlaces");

        characterButton.OnClick += OnClickedCharacter;
        moveCharacter.SnapToAbove();

        sponge.SetViewManager(session.viewManager);
        swipeCleanController.SetViewManager(session.viewManager);

        // Fills snotPlaces before the loop below iterates it.
        character.snotPlaceHandler.FindSnotPlaces();

        foreach(var h in character.snotPlaceHandler.snotPlaces)
        {
            var c = h.GetComponent<CleanableItem>();

            if(c!=null)
            {
                // Local copy captured by the callback below, so the closure uses this character.
                var chara = this.character;
                c.onSetClean = (pCleanable)=>
                {
                    // Reacts only while the character's "Sad" bool is set and every place is
                    // clean, then switches it to happy and clears Sad.
                    if (chara.character.GetBool("Sad") && 
                        chara.snotPlaceHandler.IsAllCleanedUp())
                    {
                        chara.Happy();
                        chara.Sad(false);
                    }
                };
            }
        }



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
        characterButton.OnClick -= OnClickedCharacter;
    }

    protected override void Update()
    {
        base.Update();

        // Checked every frame once the room has started; isCompleted keeps completion from firing
        // more than once.
        if (_isStarted && !isCompleted && IsScreenClean())
        {
            CompleteObjectives();
        }
    }

    bool IsScreenClean()
    {
        // Before the first sneeze nothing is dirty, so without this guard the room would count as
        // clean and complete at once.
        if (!character.hasSneezedOnce)
            return false;

        foreach(var s in character.snotPlaceHandler.snotPlaces)
        {
            if (s.IsDirty)
                return false;
        }

        return true;
    }

    void OnClickedCharacter()
    {
        character.Tap();
    }
}
