using UnityEngine;

/// <summary>
/// Marks where a found creature is shown.
/// </summary>
public class FoundPlace : MonoBehaviour
{
}
