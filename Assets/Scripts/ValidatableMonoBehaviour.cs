using System.Collections.Generic;
using System.Linq;
using Hello.Validation;
using UnityEngine;

/// <summary>
/// Validates itself in Awake and finds its elements by path below its object, making what is not
/// there: "A/B" is a path below this object (a leading "/" too), "*/A/B" that path anywhere below,
/// "*" this object or any descendant holding the component.
/// </summary>
public class ValidatableMonoBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {
        OnValidateComponent(HandleValidationResult);
    }

    protected virtual void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
    }

    private void HandleValidationResult(ValidationResult pResult)
    {
        if (!pResult.isValid)
        {
            Debug.LogWarning(pResult.ToString());
        }
    }

    public T GetElement<T>(string pPath) where T : Component
    {
        Transform element;
        if (pPath == "*")
        {
            var held = GetComponentsInChildren<T>(true);
            if (held.Length > 0)
            {
                return held[0];
            }
            element = transform;
        }
        else if (pPath.StartsWith("*/"))
        {
            element = FindOrMakeBelow(pPath.Substring(2).Split('/'));
        }
        else
        {
            element = MakePath(transform, pPath.TrimStart('/').Split('/'));
        }
        return element.gameObject.GetOrAddComponent<T>();
    }

    public Dictionary<string, T> GetElements<T>(string pPrefix, string[] pNames) where T : Component
    {
        var elements = new Dictionary<string, T>();
        foreach (var name in pNames)
        {
            elements[name] = GetElement<T>(pPrefix + name);
        }
        return elements;
    }

    /// <summary>
    /// The path anywhere below, first found depth first; else its longest part that stands
    /// somewhere below, with the rest made under it.
    /// </summary>
    private Transform FindOrMakeBelow(string[] pNames)
    {
        for (int count = pNames.Length; count > 0; count--)
        {
            var found = FindAnywhere(transform, string.Join("/", pNames, 0, count));
            if (found != null)
            {
                return MakePath(found, pNames.Skip(count));
            }
        }
        return MakePath(transform, pNames);
    }

    private static Transform FindAnywhere(Transform pRoot, string pPath)
    {
        var found = pRoot.Find(pPath);
        if (found != null)
        {
            return found;
        }
        foreach (Transform child in pRoot)
        {
            found = FindAnywhere(child, pPath);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static Transform MakePath(Transform pRoot, IEnumerable<string> pNames)
    {
        var current = pRoot;
        foreach (var name in pNames)
        {
            var next = current.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.parent = current;
                next.localPosition = Vector3.zero;
            }
            current = next;
        }
        return current;
    }
}
