/*
 * xUnit tests that drive story 10 through the GameHost harness. Each test boots the game or opens
 * a room scene, taps buttons, advances simulated time with Run and checks room, view, audio and
 * database state. BuildScene applies the portal field to any RoomPortal in the freshly built
 * scene, so a test must set portal before calling EnterRoom. Some tests first assign roomContent,
 * which adds components to the room before it is entered.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameHost
{
    /// <summary>
    /// Starts as DIRECT for each test; only the NORMAL-portal test changes it, and it does so
    /// before entering the room.
    /// </summary>
    private RoomPortal.Behaviour portal = RoomPortal.Behaviour.DIRECT;

    protected override void BuildScene(string pScene)
    {
        base.BuildScene(pScene);
        // This runs after the base build so the scene's portal already exists. Scenes without a
        // portal are left unchanged.
        var found = Object.FindObjectOfType<RoomPortal>();
        if (found != null)
        {
            found.behaviour = portal;
        }
    }

    /// <summary>
    /// Looked up again on every access rather than cached.
    /// </summary>
    private ViewRoomNavigation Navigation
    {
        get { return Views.GetView<ViewRoomNavigation>(); }
    }

    [Fact]
    public void Story10RunsItsThreeRoomsAndReturnsToTheMenu()
    {
        Boot();
        Tap(StartMenu.storyButtons[9]);
        var database = StartMenu.session.roomsDatabase;

        // Button index 9 opens story 10, as the assertions show. In each room the objective is
        // still open 4.5 s after the dialogue and done by 5.5 s. Then Next plus 1.1 s moves on.
        for (int roomID = 1; roomID <= 3; roomID++)
        {
            Assert.Equal((10, roomID), (Room.info.storyID, Room.info.roomID));
            Assert.IsType<RoomEmpty>(Room);
            ReadDialogue();
            Run(4.5f);
            Assert.False(IsCompleted);
            Run(1f);
            Assert.True(IsCompleted);
            Assert.True(database.CheckRoomHasRun(10, roomID));
            Tap(Navigation.nextButton);
            Run(1.1f);
        }

        // Next in the third room ends the story at the menu instead of opening a fourth room.
        Assert.Null(Room);
        Assert.Equal(View.State.SHOWING, StartMenu.state);
        Assert.Equal(View.State.HIDING, Navigation.state);

        // A story that has already run can be started again; it opens with its dialogue showing.
        Tap(StartMenu.storyButtons[9]);
        Assert.True(IsReady(Room));
        Assert.Equal(View.State.SHOWING, Views.GetView<ViewRoomDialogue>().state);
    }

    [Fact]
    public void RoomDialogueShowsOnePartATapThenTheRoomIsReady()
    {
        Boot();
        Tap(StartMenu.storyButtons[9]);
        var dialogue = Views.GetView<ViewRoomDialogue>();
        var box = dialogue.transform.Find("Box");
        var text = box.GetComponentInChildren<tk2dTextMesh>();
        Assert.Same(Globalizer.CurrentFontNormal.data, text.font);

        // Each tap on the box advances one part. The room reports reading, not ready, for all
        // three parts.
        foreach (var part in new[] { "Story-10.1-1", "Story-10.1-2", "Story-10.1-3" })
        {
            Assert.Equal(part, text.text);
            Assert.True(Room.isReading);
            Assert.False(IsReady(Room));
            Tap(box);
        }

        Assert.Equal(View.State.HIDING, dialogue.state);
        Assert.False(Room.isReading);
        // After the last tap the dialogue hides and the room becomes ready within a second.
        Run(1f);
        Assert.True(IsReady(Room));
    }

    [Fact]
    public void FirstVisitRaisesTheListenerVolumeFromAFifthBackToWhatItWas()
    {
        // This is set before Boot, so 0.8 is the level the fade returns to. At 0.5 s the volume is
        // still partway up, and by 1.1 s it is back at 0.8.
        AudioListener.volume = 0.8f;
        Boot();
        Tap(StartMenu.storyButtons[9]);
        Run(0.5f);
        Assert.InRange(AudioListener.volume, 0.2f, 0.7f);
        Run(0.6f);

        Assert.Equal(0.8f, AudioListener.volume, 0.001f);
    }

    [Fact]
    public void ObjectiveClockStopsWhileReadingOrPaused()
    {
        Boot();
        Tap(StartMenu.storyButtons[9]);
        // Ten seconds with the dialogue still open do not complete the objective, so its clock has
        // not started.
        Run(10f);
        Assert.False(IsCompleted);

        ReadDialogue();
        Room.PauseRoom();
        Run(10f);
        Assert.False(IsCompleted);

        Room.ResumeRoom();
        // Only the 5.1 s after resuming count. This matches the 4.5–5.5 s window of the story
        // test.
        Run(5.1f);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void RoomSceneOpenedDirectlyBootsAndEntersThatRoom()
    {
        // Opening the scene directly creates exactly one ApplicationRunner and removes the portal.
        // The menu is hidden and the dialogue is shown.
        EnterRoom("Room-S10R02");

        Assert.Equal((10, 2), (Room.info.storyID, Room.info.roomID));
        Assert.Single(Resources.FindObjectsOfTypeAll(typeof(ApplicationRunner)));
        Assert.Equal(View.State.SHOWING, Views.GetView<ViewRoomDialogue>().state);
        Assert.Equal(View.State.HIDING, StartMenu.state);
        Assert.Null(Object.FindObjectOfType<RoomPortal>());
    }

    [Fact]
    public void RoomSceneWithANormalPortalBootsToTheMenu()
    {
        portal = RoomPortal.Behaviour.NORMAL;
        EnterRoom("Room-S10R02");

        Assert.Null(Room);
        Assert.Equal(View.State.SHOWING, StartMenu.state);
    }

    [Fact]
    public void LockedStoryIsRefused()
    {
        Boot();
        // Locking story 3 takes effect only after the buttons are refreshed. Index 2 is that
        // story's button.
        StartMenu.session.roomsDatabase.LockStory(3, true);
        StartMenu.UpdateLockedStoryButtons(StartMenu.session);

        Tap(StartMenu.storyButtons[2]);

        Assert.Null(Room);
        Assert.Equal(View.State.SHOWING, StartMenu.state);
    }

    [Fact]
    public void NextLeavesTheRoomASecondLaterAndHomeReturnsToTheMenu()
    {
        Boot();
        Tap(StartMenu.storyButtons[9]);
        ReadDialogue();
        Run(5.1f);
        var first = Room;

        Tap(Navigation.nextButton);
        // At 0.8 s the first room is still current, and by 1.1 s room 2 has replaced it.
        Run(0.8f);
        Assert.Same(first, Room);
        Assert.False(IsCompleted);
        Run(0.3f);
        Assert.Equal(2, Room.info.roomID);

        Tap(Navigation.homeButton);
        Run(1.1f);
        Assert.Null(Room);
        Assert.Equal(View.State.SHOWING, StartMenu.state);
        // Going home before room 2's objective completes leaves it unmarked in the database.
        Assert.False(StartMenu.session.roomsDatabase.CheckRoomHasRun(10, 2));
    }

    [Fact]
    public void LoaderGivesNullForAnAssetOfAnotherType()
    {
        EnterRoom("Room-S10R01");
        var loader = Room.GetComponent<GenericLoader>();

        // Get checks the asset type: the same key gives null when asked as EffectAttribute. The
        // bubbles key gives null as AudioSetting.
        Assert.NotNull(loader.Get<AudioSetting>(AudioDatabase.Sfx_Tools_NextRoom));
        Assert.Null(loader.Get<EffectAttribute>(AudioDatabase.Sfx_Tools_NextRoom));
        Assert.Null(loader.Get<AudioSetting>(AudioDatabase.Sfx_Bubbles_Pop));
    }

    [Fact]
    public void PlayParticleReturnsItsInstanceToThePoolOnceTheParticlesDie()
    {
        // Declaring the effect as a resource dependency lets the room load it, so PlayParticle can
        // spawn it.
        roomContent = room => Add<ResourceDependency>(room, "Effects", Vector3.zero).Set(new[] { EffectDatabase.Effects_Particles_BubblesLarge });
        EnterRoom("Room-S10R01");

        var particles = Room.PlayParticle(EffectDatabase.Effects_Particles_BubblesLarge, new Vector3(1f, 2f, 0f));
        Assert.True(particles.isPlaying);
        Assert.Equal(new Vector3(1f, 2f, 0f), particles.transform.position);
        Assert.Same(Room.transform, particles.transform.parent);
        Run(0.5f);
        Assert.True(particles.gameObject.activeSelf);
        // The system is gone between 0.5 s and 1.1 s. The next PlayParticle hands back the same
        // object, which shows it was pooled.
        Run(0.6f);
        Assert.False(particles.gameObject.activeSelf);

        Assert.Same(particles, Room.PlayParticle(EffectDatabase.Effects_Particles_BubblesLarge, Vector3.zero));
    }

    [Fact]
    public void DragElementDropsOnTheDropElementUnderThePointerElseOnNothing()
    {
        roomContent = room =>
        {
            // With DragOffsetZ 2, the dragged element sits at z = -2 while held, as the assertion
            // at (3, 1, -2) shows.
            Add<DragElement>(room, "Content/Olivia", Vector3.zero).DragOffsetZ = 2f;
            Add<DropElement>(room, "Content/Bowl", new Vector3(5f, 0f, 0f));
        };
        EnterRoom("Room-S10R01");
        var drag = Room.GetComponentInChildren<DragElement>();
        var drop = Room.GetComponentInChildren<DropElement>();
        DragElement dropped = null;
        DropElement target = null;
        drop.onDropElement = (pDrag, pDrop) => { dropped = pDrag; target = pDrop; };
        drag.DroppedOnNothing = pDrag => target = null;

        Press(Vector3.zero);
        // The pointer stays held while it moves, and one frame applies the move.
        EngineHost.SetPointer(new Vector3(3f, 1f, 0f), true);
        EngineHost.Step(FRAME);
        Assert.Equal(new Vector3(3f, 1f, -2f), drag.transform.position);
        Release(new Vector3(5f, 0f, 0f));
        Assert.Same(drag, dropped);
        Assert.Same(drop, target);

        // Released over empty space, DroppedOnNothing clears target and the element stays where it
        // was let go. Return then sends it back to (5, 0, 0), where this drag began, not to its
        // first position at zero.
        Drag(new Vector3(5f, 0f, 0f), new Vector3(-5f, 3f, 0f));
        Assert.Null(target);
        Assert.Equal(new Vector3(-5f, 3f, 0f), drag.transform.position);
        drag.Return();
        Assert.Equal(new Vector3(5f, 0f, 0f), drag.transform.position);
    }

    [Fact]
    public void MoveS01R01DisappearsComesBackAndScalesWhileItMoves()
    {
        roomContent = room => Add<MoveS01R01>(room, "Content/Frank", new Vector3(2f, 0f, 0f));
        EnterRoom("Room-S10R01");
        var move = Room.GetComponentInChildren<MoveS01R01>();

        // After 1.1 s the element sits 10 units below its start. The 0.5 s delay keeps it there at
        // 0.4 s, and by 1.6 s it is back.
        move.DisappearBelowScene();
        Run(1.1f);
        Assert.Equal(new Vector3(2f, -10f, 0f), move.transform.position);
        move.ToStartFromDisappearWithDelay(0.5f);
        Run(0.4f);
        Assert.Equal(new Vector3(2f, -10f, 0f), move.transform.position);
        Run(1.2f);
        Assert.True(move.IsAtStartPosition);

        // Scaling down and moving take 0.5 s. The chained action then returns to start at full
        // scale in another 0.5 s.
        var chain = move.ScaleAndMoveTo(new Vector3(6f, 1f, 0f), Vector3.one * 0.001f, 0.5f);
        chain.AddAction(() => move.ToStartWithScale(Vector3.one, 0.5f));
        Run(0.55f);
        Assert.Equal(Vector3.one * 0.001f, move.transform.localScale);
        Run(0.6f);
        Assert.True(move.IsAtStartPosition);
        Assert.Equal(Vector3.one, move.transform.localScale);
    }
}
