/// <summary>
/// Wally sneezes at a tap: every snot place gets dirty and he turns sad, until the room makes him
/// happy again.
/// </summary>
public class WallySneezeController : BaseCharacterController
{
    public SnotPlaceHandler snotPlaceHandler;
    public bool hasSneezedOnce;

    public override void Tap()
    {
        character.SetTrigger("Sneeze");
        hasSneezedOnce = true;
        snotPlaceHandler.snotPlaces.ForEach(pPlace => pPlace.SetDirty());
        Sad(true);
    }

    public void Happy()
    {
        character.SetTrigger("Happy");
    }

    public void Sad(bool pSad)
    {
        character.SetBool("Sad", pSad);
    }
}
