using Hello.Validation;
using UnityEngine;

/// <summary>
/// A loadable asset (sound, effect) fetched by its Resources path.
/// </summary>
public class GameAttribute : ScriptableObject
{
    public virtual void OnValidateAttribute(ValidationResultHandler pResultHandler)
    {
    }
}
