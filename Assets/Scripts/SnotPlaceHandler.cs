using System.Linq;
using UnityEngine;

/// <summary>
/// The snot places below its object.
/// </summary>
public class SnotPlaceHandler : MonoBehaviour
{
    public CleanableItem[] snotPlaces;

    public void FindSnotPlaces()
    {
        snotPlaces = GetComponentsInChildren<CleanableItem>();
    }

    public bool IsAllCleanedUp()
    {
        return !snotPlaces.Any(pPlace => pPlace.IsDirty);
    }
}
