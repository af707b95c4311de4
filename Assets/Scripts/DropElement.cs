using System;
using UnityEngine;

/// <summary>
/// A place that DragElements are dropped on; its collider is where.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class DropElement : MonoBehaviour
{
    public Action<DragElement, DropElement> onDropElement;
}
