/*
 * Wires the character for the pitch scene: entry snaps it above the scene, hooks taps to its tap
 * reaction and gives the swipe pitch component the session's view manager, readiness moves it to
 * start and starts it, and leaving pauses and unhooks the tap.
 */
using Hello.Validation;
using UnityEngine;

/// <summary>
/// Pitch scene with no goal check here; the swipe pitch component must get the view manager on
/// entry.
/// </summary>
public class RoomS06R03 : BaseRoom
{
    private tk2dUIItem characterButton;
    private WallySingsPitchController character;
    private MoveTargetS01R01 moveCharacter;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        characterButton = GetElement<tk2dUIItem>("*/WallyGRP");
        character = GetElement<WallySingsPitchController>("*/WallyGRP");
        moveCharacter = GetElement<MoveTargetS01R01>("*/WallyGRP");
    }
    public override void EnterRoom()
    {
        characterButton.OnClick += OnClickedCharacter;
        moveCharacter.SnapToAbove();
        // The swipe pitch component sits on the character object and gets the view manager before
        // ResumeRoom.
        character.GetComponent<SwipePitchController>().SetViewManager(session.viewManager);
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
        // Removing the handler added in EnterRoom keeps a later entry from running the tap twice.
        characterButton.OnClick -= OnClickedCharacter;
    }

    void OnClickedCharacter()
    {
        character.Tap();
    }
}
