/*
 * Small helpers over Unity components, arrays, dictionaries and transforms, each forwarding to the
 * matching Unity or System call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static T GetOrAddComponent<T>(this GameObject pGameObject) where T : Component
    {
        var component = pGameObject.GetComponent<T>();
        return component != null ? component : pGameObject.AddComponent<T>();
    }

    public static T GetOrAddComponent<T>(this Component pComponent) where T : Component
    {
        return pComponent.gameObject.GetOrAddComponent<T>();
    }

    public static void ForEach<T>(this T[] pArray, Action<T> pAction)
    {
        Array.ForEach(pArray, pAction);
    }

    public static void ForEachValue<TKey, TValue>(this Dictionary<TKey, TValue> pDictionary, Action<TValue> pAction)
    {
        // pAction must not add or remove entries, as that breaks the enumeration of Values.
        foreach (var value in pDictionary.Values)
        {
            pAction(value);
        }
    }

    public static T[] FindAll<T>(this T[] pArray, Predicate<T> pMatch)
    {
        return Array.FindAll(pArray, pMatch);
    }

    public static T Random<T>(this T[] pArray)
    {
        // The upper bound of the int Range is exclusive, so a length of 3 yields 0 to 2. The array
        // must not be empty, since Range(0, 0) gives 0.
        return pArray[UnityEngine.Random.Range(0, pArray.Length)];
    }

    public static void SetLocalPositionZ(this Transform pTransform, float pZ)
    {
        // The position is a copied Vector3, so z is changed by writing back a whole new vector.
        var position = pTransform.localPosition;
        pTransform.localPosition = new Vector3(position.x, position.y, pZ);
    }

    public static void SetPositionZ(this Transform pTransform, float pZ)
    {
        var position = pTransform.position;
        pTransform.position = new Vector3(position.x, position.y, pZ);
    }
}
