using UnityEngine;

/// <summary>
/// A character that swims to its place when started, is held while dragged, and sits down by the
/// table when let go within reach of its seat (else swims back to its place); the Animator's
/// "SitState" follows.
/// </summary>
public class SitByTableController : BaseCharacterController
{
    public enum SitState
    {
        SWIMMING,
        HELD,
        SITTING,
    }

    public SitState sitState;
    public Vector3 seat;
    public float reach = 1.5f;

    public override void StartCharacter()
    {
        base.StartCharacter();
        StartSwimmingAgain();
    }

    public void TakeControl()
    {
        SetState(SitState.HELD);
    }

    public void SitDownByTable()
    {
        if (Vector3.Distance(transform.position, seat) > reach)
        {
            StartSwimmingAgain();
            return;
        }
        transform.position = seat;
        SetState(SitState.SITTING);
    }

    public void StartSwimmingAgain()
    {
        SetState(SitState.SWIMMING);
        GetComponent<MoveTargetS01R01>().ToStart();
    }

    private void SetState(SitState pState)
    {
        sitState = pState;
        character.SetInteger("SitState", (int)pState);
    }
}
