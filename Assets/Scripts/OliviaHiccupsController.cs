/// <summary>
/// Olivia with hiccups: each start of the character begins a hiccup run, which lasts until
/// StopHiccups; she hiccups to either side and is startled by popping bubbles.
/// </summary>
public class OliviaHiccupsController : BaseCharacterController
{
    private bool _hasHiccups;

    public override void StartCharacter()
    {
        base.StartCharacter();
        StartHiccups();
    }

    public bool HasHiccups()
    {
        return _hasHiccups;
    }

    public void StartHiccups()
    {
        SetHiccups(true);
    }

    public void StopHiccups()
    {
        SetHiccups(false);
    }

    private void SetHiccups(bool pHiccups)
    {
        _hasHiccups = pHiccups;
        character.SetBool("Hiccups", pHiccups);
    }

    public void HiccupsLeft()
    {
        character.SetTrigger("HiccupsLeft");
    }

    public void HiccupsRight()
    {
        character.SetTrigger("HiccupsRight");
    }

    public void Startled()
    {
        character.SetTrigger("Startled");
    }
}
