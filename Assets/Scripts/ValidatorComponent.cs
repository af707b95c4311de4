using UnityEngine;

/// <summary>
/// Marks an object whose ValidatableMonoBehaviours validate themselves when they wake.
/// </summary>
public class ValidatorComponent : MonoBehaviour
{
}
