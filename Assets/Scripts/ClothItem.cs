using System;
using UnityEngine;

/// <summary>
/// A piece of clothing that is dragged; dropped over a free cloth position it snaps there and is
/// put on (leaving the position it had), else it goes back to where the drag began.
/// </summary>
public class ClothItem : MonoBehaviour
{
    public WallyDressController character;
    public ClothPosition[] clothPositions;

    private ClothPosition _position;

    private void Awake()
    {
        this.GetOrAddComponent<DragElement>().DroppedOnNothing = PutOn;
    }

    private void PutOn(DragElement pDragElement)
    {
        foreach (var hit in Physics2D.OverlapPointAll(transform.position))
        {
            var position = hit.GetComponent<ClothPosition>();
            if (position != null && position.cloth == null && Array.IndexOf(clothPositions, position) != -1)
            {
                if (_position != null)
                {
                    _position.cloth = null;
                }
                _position = position;
                position.cloth = this;
                transform.position = new Vector3(position.transform.position.x, position.transform.position.y, transform.position.z);
                position.onPutOnCloth(this);
                return;
            }
        }
        pDragElement.Return();
    }
}
