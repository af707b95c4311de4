using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a room's resources by their Resources paths: the appended ones and those of every
/// ResourceDependency under the room.
/// </summary>
public class GenericLoader : MonoBehaviour
{
    public List<string> resourcesToLoad = new List<string>();
    public bool isLoaded;

    private readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();

    public void Append(string pResourceId)
    {
        if (!resourcesToLoad.Contains(pResourceId))
        {
            resourcesToLoad.Add(pResourceId);
            isLoaded = false;
        }
    }

    public void Load()
    {
        foreach (var dependency in GetComponentsInChildren<ResourceDependency>(true))
        {
            foreach (var id in dependency.resourceIds)
            {
                Append(id);
            }
        }

        foreach (var id in resourcesToLoad)
        {
            if (!_resources.ContainsKey(id))
            {
                _resources[id] = Resources.Load(id);
                if (_resources[id] == null)
                {
                    Debug.LogWarning("Could not load resource " + id);
                }
            }
        }
        isLoaded = true;
    }

    /// <summary>
    /// Null for an id not loaded or an asset of another type.
    /// </summary>
    public T Get<T>(string pResourceId) where T : Object
    {
        Object resource;
        return _resources.TryGetValue(pResourceId, out resource) ? resource as T : null;
    }
}
