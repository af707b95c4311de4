using UnityEngine;

/// <summary>
/// A hidden creature that changes its hiding place: it and its button move there, so it is found
/// where it hides, and a hint shows where it is.
/// </summary>
public class RandomClickToFindController : ClickToFindController
{
    public void AppearAtPosition(Vector3 pPosition)
    {
        transform.position = pPosition;
        button.transform.position = pPosition;
        character.SetTrigger("Appear");
    }

    public void FindOnlyAnimation()
    {
        character.SetTrigger("FindOnly");
    }
}
