using UnityEngine;

/// <summary>
/// Jen wearing the texture offset of the colour she was given last; zero is her own colour.
/// </summary>
public class JenChangeColorController : BaseCharacterController
{
    public Vector2 uvOffset;

    public void Change(Vector2 pOffset)
    {
        uvOffset = pOffset;
        character.SetTrigger("Change");
    }
}
