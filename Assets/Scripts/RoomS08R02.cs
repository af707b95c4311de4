/*
 * Shows Wally and plays his Tap reaction when he is clicked. On entry the toothbrush object's
 * SpongeController and SwipeCleanController receive the session's view manager. Update calls
 * CompleteObjectives once Wally's cleanedOnce is set and the room is not yet complete.
 */
using Hello;
using UnityEngine;

public class RoomS08R02 : BaseRoom
{

    private MoveTargetS01R01 moveWally;
    private CleanController wally;
    private tk2dUIItem wallyButton;

    private SwipeCleanController swipeCleanController;
    private SpongeController toothBrush;

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        this.moveWally = this.GetElement<MoveTargetS01R01>("*/WallyDirtyTeethGRP");
        this.wally = this.GetElement<CleanController>("*/WallyDirtyTeethGRP");
        this.wallyButton = this.GetElement<tk2dUIItem>("*/WallyDirtyTeethGRP");

        this.toothBrush = this.GetElement<SpongeController>("*/ToothbrushGRP");
        this.swipeCleanController = this.GetElement < SwipeCleanController > ("*/ToothbrushGRP");
    }

    public override void EnterRoom()
    {
        this.moveWally.SnapToAbove();
        // Added on entry and removed in LeaveRoom, so the handler never stacks across visits.
        this.wallyButton.OnClick += this.OnClickedWally;
        toothBrush.SetViewManager(session.viewManager);
        swipeCleanController.SetViewManager(session.viewManager);
        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        // Wally is started only once the room is ready, after EnterRoom has snapped him above.
        this.wally.StartCharacter();
        this.moveWally.ToStart(1f);
    }

    public override void LeaveRoom()
    {
        this.PauseRoom();
        this.wallyButton.OnClick -= this.OnClickedWally;
    }

    protected override void Update()
    {
        base.Update();
        if (!isCompleted && wally.cleanedOnce)
        {
            CompleteObjectives();
        }
    }

    private void OnClickedWally()
    {
        this.wally.Tap();
    }

}
