using UnityEngine;

/// <summary>
/// A dirty character that is scrubbed clean; it is dirty again each time it starts.
/// </summary>
public class CleanController : BaseCharacterController
{
    public bool cleanedOnce;
    public float dirt = 1f;

    public override void StartCharacter()
    {
        base.StartCharacter();
        dirt = 1f;
    }

    public void Clean(float pAmount)
    {
        if (dirt <= 0f)
        {
            return;
        }
        dirt -= pAmount;
        character.SetFloat("Dirt", dirt);
        if (dirt <= 0f)
        {
            cleanedOnce = true;
            character.SetTrigger("Yes");
        }
    }
}
