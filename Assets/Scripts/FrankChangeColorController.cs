using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frank in parts (0 head, 1 middle, 2 tail; any other index is kept as given), each wearing the
/// colour of its texture offset; a change plays "Change".
/// </summary>
public class FrankChangeColorController : BaseCharacterController
{
    public Dictionary<int, Vector2> partOffsets = new Dictionary<int, Vector2>();

    public void Change(Vector2 pOffset, int pPart)
    {
        partOffsets[pPart] = pOffset;
        character.SetTrigger("Change");
    }
}
