using UnityEngine;

/// <summary>
/// A scrollable text whose length follows the lines of the text meshes below it.
/// </summary>
public class ScrollableTextArea : MonoBehaviour
{
    public float lineHeight = 1f;
    public float contentLength;

    public void UpdateContentLength()
    {
        contentLength = 0f;
        foreach (var textMesh in GetComponentsInChildren<tk2dTextMesh>(true))
        {
            contentLength += lineHeight * (textMesh.text ?? string.Empty).Split('\n').Length;
        }
    }
}
