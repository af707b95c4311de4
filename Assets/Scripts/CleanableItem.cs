using System;
using UnityEngine;

/// <summary>
/// Something that gets dirty and is cleaned by scrubbing over it.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class CleanableItem : MonoBehaviour
{
    public Action<CleanableItem> onSetClean;
    public bool IsDirty;
    public float dirt;

    public void SetDirty()
    {
        IsDirty = true;
        dirt = 1f;
    }

    public void Clean(float pAmount)
    {
        if (!IsDirty)
        {
            return;
        }
        dirt -= pAmount;
        if (dirt <= 0f)
        {
            IsDirty = false;
            if (onSetClean != null)
            {
                onSetClean(this);
            }
        }
    }
}
