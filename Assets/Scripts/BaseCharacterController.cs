using UnityEngine;

/// <summary>
/// Base of the character controllers: drives the character's Animator with triggers and bools
/// named after the calls.
/// </summary>
public class BaseCharacterController : MonoBehaviour
{
    public Animator character;
    public bool isStarted;

    protected virtual void Awake()
    {
        if (character == null)
        {
            character = this.GetOrAddComponent<Animator>();
        }
    }

    public virtual void StartCharacter()
    {
        isStarted = true;
        character.SetBool("Started", true);
    }

    public virtual void StopCharacter()
    {
        isStarted = false;
        character.SetBool("Started", false);
    }

    public virtual void Tap()
    {
        character.SetTrigger("Tap");
    }
}
