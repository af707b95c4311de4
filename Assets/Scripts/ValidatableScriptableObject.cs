using Hello.Validation;
using UnityEngine;

/// <summary>
/// An asset that validates itself.
/// </summary>
public abstract class ValidatableScriptableObject : ScriptableObject
{
    public abstract void OnValidateObject(ValidationResultHandler pResultHandler);
}
