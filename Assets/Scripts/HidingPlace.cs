using UnityEngine;

/// <summary>
/// A place where a creature hides.
/// </summary>
public class HidingPlace : MonoBehaviour
{
}
