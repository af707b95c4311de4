/// <summary>
/// A dancer: dances (the "Dance" bool) while started.
/// </summary>
public class DanceController : BaseCharacterController
{
    public override void StartCharacter()
    {
        base.StartCharacter();
        character.SetBool("Dance", true);
    }

    public override void StopCharacter()
    {
        base.StopCharacter();
        character.SetBool("Dance", false);
    }
}
