/// <summary>
/// The gegg by the bowl shows how much food has arrived (its Animator's "Amount").
/// </summary>
public class GeggController : BaseCharacterController
{
    public void SetAmount(int pAmount)
    {
        character.SetInteger("Amount", pAmount);
    }
}
