using UnityEngine;

/// <summary>
/// Olivia at the drum kit: while drumming, she, the hi-hat and the snare play their "Drumming"
/// loops.
/// </summary>
public class OliviaDrumController : BaseCharacterController
{
    public Animator hiHatAnimator;
    public Animator snareAnimator;

    public void StartDrumming()
    {
        SetDrumming(true);
    }

    public void StopDrumming()
    {
        SetDrumming(false);
    }

    public void ToggleDrumming()
    {
        SetDrumming(!character.GetBool("Drumming"));
    }

    private void SetDrumming(bool pDrumming)
    {
        character.SetBool("Drumming", pDrumming);
        hiHatAnimator.SetBool("Drumming", pDrumming);
        snareAnimator.SetBool("Drumming", pDrumming);
    }
}
