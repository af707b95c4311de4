/*
 * Shows Jen and Wally and plays each one's Tap reaction when it is clicked. EnterRoom snaps both
 * characters above, wires the buttons and hands the session's view manager to the two controllers
 * on the sponge object. RoomIsReady then moves both characters to their start positions. Update
 * polls both CleanControllers and calls CompleteObjectives once both report cleanedOnce and the
 * room is not yet complete.
 */
using Hello;
using UnityEngine;

public class RoomS08R01 : BaseRoom
{

    private MoveTargetS01R01 moveJen;
    private CleanController jen;
    private tk2dUIItem jenButton;

    private MoveTargetS01R01 moveWally;
    private CleanController wally;
    private tk2dUIItem wallyButton;

    private SpongeController sponge;
    private SwipeCleanController swipeCleanController;

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        moveJen = this.GetElement<MoveTargetS01R01>("*/JenDirtyGRP");
        jen = this.GetElement<CleanController>("*/JenDirtyGRP");
        jenButton = this.GetElement<tk2dUIItem>("*/JenDirtyGRP");

        moveWally = this.GetElement<MoveTargetS01R01>("*/WallyDirtyGRP");
        wally = this.GetElement<CleanController>("*/WallyDirtyGRP");
        wallyButton = this.GetElement<tk2dUIItem>("*/WallyDirtyGRP");

        sponge = this.GetElement<SpongeController>("*/SmallSpongeGRP");
        swipeCleanController = this.GetElement<SwipeCleanController>("*/SmallSpongeGRP");
    }

    public override void EnterRoom()
    {
        this.moveJen.SnapToAbove();
        this.moveWally.SnapToAbove();
        // Handlers are added with += here and removed with -= in LeaveRoom, so each visit holds
        // exactly one per button.
        this.jenButton.OnClick += this.OnClickedJen;
        this.wallyButton.OnClick += this.OnClickedWally;
        this.jen.StartCharacter();
        this.wally.StartCharacter();
        // Both controllers on the sponge object get the current session's view manager on every
        // entry.
        this.sponge.SetViewManager(session.viewManager);
        this.swipeCleanController.SetViewManager(session.viewManager);
        ResumeRoom();
    }

    public override void RoomIsReady()
    {
        this.moveJen.ToStart(1f);
        this.moveWally.ToStart(1f);
    }

    public override void LeaveRoom()
    {
        this.PauseRoom();
        this.jenButton.OnClick -= this.OnClickedJen;
        this.wallyButton.OnClick -= this.OnClickedWally;
    }

    protected override void Update()
    {
        base.Update();
        // Polled every frame; the isCompleted guard stops CompleteObjectives from being called
        // again once the room is marked complete.
        if (!isCompleted && jen.cleanedOnce && wally.cleanedOnce)
        {
            CompleteObjectives();
        }
    }

    private void OnClickedJen()
    {
        this.jen.Tap();
    }

    private void OnClickedWally()
    {
        this.wally.Tap();
    }

}
