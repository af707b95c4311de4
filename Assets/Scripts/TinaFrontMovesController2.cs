/// <summary>
/// Tina dancing with the food items: two dance routines besides the tap.
/// </summary>
public class TinaFrontMovesController2 : BaseCharacterController
{
    public void DanceItems1()
    {
        character.SetTrigger("DanceItems1");
    }

    public void DanceItems2()
    {
        character.SetTrigger("DanceItems2");
    }
}
