/// <summary>
/// Room with a dancing character and a sleeping one. Entering starts both and resumes the room.
/// Objectives complete 1 second of objective time after the sleeper reports isAwake. Leaving pauses
/// the room and then stops both characters.
/// </summary>
public class RoomS02R01 : BaseRoom
{
    #region Protected Variables
    private DanceController characterDance;
    private SleepController characterSleep;
    #endregion

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        this.characterDance = this.GetElement<DanceController>("*/OliviaDanceGRP");
        this.characterSleep = this.GetElement<SleepController>("*/OliviaSleepGRP");
    }

    public override void EnterRoom()
    {
        this.characterSleep.StartCharacter();
        this.characterDance.StartCharacter();
        this._objectiveChecker.WaitUntil(()=>this.characterSleep.isAwake);
        this._objectiveChecker.AddDelay(1f);
        this._objectiveChecker.AddAction(CompleteObjectives);

        this.ResumeRoom();
    }

    public override void LeaveRoom()
    {
        this.PauseRoom();
        this.characterSleep.StopCharacter();
        this.characterDance.StopCharacter();
    }
}
