using UnityEngine;

/// <summary>
/// Extra resources that the room's GenericLoader loads.
/// </summary>
public class ResourceDependency : MonoBehaviour
{
    public string[] resourceIds = new string[0];

    public void Set(string[] pResourceIds)
    {
        resourceIds = pResourceIds;
    }
}
