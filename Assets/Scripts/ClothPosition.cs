using System;
using UnityEngine;

/// <summary>
/// A spot on Wally that one piece of clothing snaps to; its collider is where.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ClothPosition : MonoBehaviour
{
    public Action<ClothItem> onPutOnCloth;
    public ClothItem cloth;
}
