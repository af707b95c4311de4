/// <summary>
/// A sleeper: asleep when started; a tap on it wakes it (the "Awake" bool) and it stays awake.
/// </summary>
public class SleepController : BaseCharacterController
{
    public bool isAwake;

    protected override void Awake()
    {
        base.Awake();
        this.GetOrAddComponent<tk2dUIItem>().OnClick += Tap;
    }

    public override void StartCharacter()
    {
        base.StartCharacter();
        SetAwake(false);
    }

    public override void Tap()
    {
        base.Tap();
        if (isStarted)
        {
            SetAwake(true);
        }
    }

    private void SetAwake(bool pAwake)
    {
        isAwake = pAwake;
        character.SetBool("Awake", pAwake);
    }
}
