using System;
using UnityEngine;

/// <summary>
/// A ring to swim through; its collider is where. GoWithTheFlow raises ActivatedRing while it is
/// enabled.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class RingInTheFlow : MonoBehaviour
{
    public Action<RingInTheFlow> ActivatedRing;
}
