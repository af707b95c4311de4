/// <summary>
/// Placeholder room: objectives complete after 5 seconds of objective time, and leaving only pauses
/// the room.
/// </summary>
public class RoomEmpty : BaseRoom
{
    public override void EnterRoom()
    {
        _objectiveChecker.AddDelay(5f);
        _objectiveChecker.AddAction(CompleteObjectives);
        ResumeRoom();
    }

    public override void LeaveRoom()
    {
        PauseRoom();
    }
}
