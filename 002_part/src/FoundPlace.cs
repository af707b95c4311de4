using UnityEngine;

/// <summary>
/// Where a found creature is shown.
/// </summary>
public class FoundPlace : MonoBehaviour { }
