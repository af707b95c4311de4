/*
 * Hooks taps on the character group to the character's Tap reaction, starts the character on entry
 * and passes the session's view manager to its TapGiveVelocity component.
 */
using Hello.Validation;
using UnityEngine;

public class RoomS05R03 : BaseRoom
{
    private tk2dUIItem characterButton;
    private TinaFrontMovesController character;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        characterButton = GetElement<tk2dUIItem>("*/TinaFrontMovesGRP");
        character = GetElement<TinaFrontMovesController>("*/TinaFrontMovesGRP");
    }
    public override void EnterRoom()
    {
        characterButton.OnClick += OnClickedCharacter;
        character.StartCharacter();
        character.GetComponent<TapGiveVelocity>().SetViewManager(session.viewManager);
        ResumeRoom();
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        characterButton.OnClick -= OnClickedCharacter;
    }

    void OnClickedCharacter()
    {
        character.Tap();
    }
}
