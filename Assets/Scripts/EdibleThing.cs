using UnityEngine;

/// <summary>
/// Food: whether it tastes good and who likes it.
/// </summary>
public class EdibleThing : MonoBehaviour
{
    public enum Taste
    {
        Yummy,
        Yucky,
    }

    public enum PreferCharacter
    {
        FRANK,
        JEN,
        OLIVIA,
        TINA,
        WALLY,
        ALL,
    }

    public Taste taste;
    public PreferCharacter[] preferCharacters = new PreferCharacter[0];
}
