// Stand-in for 2D Toolkit's tk2dTextMesh, tk2dFont and tk2dFontData: text and font holders with no
// mesh. Not tk2d's code.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; }

    public tk2dFontData font { get; set; }

    /// <summary>There is no mesh to rebuild.</summary>
    public void Commit()
    {
    }
}

public class tk2dFont : MonoBehaviour
{
    public tk2dFontData data;
}

public class tk2dFontData : MonoBehaviour
{
}
