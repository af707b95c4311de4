using System;

/// <summary>
/// Wally being dressed: he reacts to each piece put on and is dressed enough once clothesEnough of
/// his cloth positions hold a piece.
/// </summary>
public class WallyDressController : BaseCharacterController
{
    public ClothPosition[] clothPositions;
    public bool dressedEnough;
    public int clothesEnough = 3;

    public void PutOnCloth()
    {
        character.SetTrigger("PutOn");
        dressedEnough = Array.FindAll(clothPositions, x => x.cloth != null).Length >= clothesEnough;
    }
}
