/*
 * Drives rooms S04R01 to S06R03 through taps, presses and drags, and checks completion, animator
 * flags, positions, colour offsets and audio. Each test that needs specific objects sets
 * roomContent before EnterReadyRoom, placing them at the shared Left, Right and Top points so
 * later input lands on them. Run advances time, and IsCompleted is checked both before and after
 * the step that should finish the room. Private helpers build the layouts shared by several tests,
 * create named audio settings and read back their clips, and scrub with a held pointer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomsS04ToS06Tests : GameHost
{
    /// <summary>
    /// Setup and input use the same three points, so a drag from Left to Top carries whatever was
    /// placed at Left onto whatever was placed at Top.
    /// </summary>
    private static readonly Vector3 Left = new Vector3(-5f, -3f, 0f);
    private static readonly Vector3 Right = new Vector3(5f, -3f, 0f);
    private static readonly Vector3 Top = new Vector3(0f, 3f, 0f);

    [Fact]
    public void S04R01FourthFindOfJenCompletes()
    {
        roomContent = room =>
        {
            Add<HidingPlace>(room, "HidingPlaces/A", Left);
            Add<HidingPlace>(room, "HidingPlaces/B", Right);
            Add<FoundPlace>(room, "Found-Position", Top);
        };
        EnterReadyRoom("Room-S04R01");
        var jen = Room.GetComponentInChildren<RandomClickToFindController>();
        // The loop counts finds from 2, so the first find is expected to happen during this
        // opening run without any tap.
        Run(3.5f);

        // Three taps cover finds 2 to 4; each one must move Jen to the found position at Top, and
        // IsCompleted may turn true only after the third.
        for (int find = 2; find <= 4; find++)
        {
            Assert.False(IsCompleted);
            Tap(jen);
            Assert.Equal(Top, jen.transform.position);
            Run(2.5f);
        }
        Assert.True(IsCompleted);
        // After completion, another 3.5 s must still leave the animator's FindOnly bool set.
        Run(3.5f);
        Assert.True(jen.character.GetBool("FindOnly"));
    }

    [Fact]
    public void S04R02JenSwimmingThroughTwoRingsCompletes()
    {
        roomContent = room =>
        {
            Add<RingInTheFlow>(room, "Rings/A", new Vector3(4f, 0f, 0f));
            Add<RingInTheFlow>(room, "Rings/B", new Vector3(8f, 0f, 0f));
        };
        EnterReadyRoom("Room-S04R02");
        var jen = Room.GetComponentInChildren<GoWithTheFlow>().transform;

        // The swipe starts at Left rather than on Jen, and a 4-unit swipe must move her exactly 4
        // units onto ring A; a second identical swipe has to reach ring B at x = 8 and complete
        // the room.
        Drag(Left, Left + new Vector3(4f, 0f, 0f));
        Assert.Equal(new Vector3(4f, 0f, 0f), jen.position);
        Assert.False(IsCompleted);
        Drag(Left, Left + new Vector3(4f, 0f, 0f));
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S04R03ThirdOrbDroppedOnJenCompletes()
    {
        // Each orb carries one of these UV offsets, so jen.uvOffset shows which orb coloured her
        // last.
        var red = new Vector2(0.5f, 0f);
        var blue = new Vector2(0f, 0.5f);
        roomContent = room =>
        {
            Add<DropElement>(room, "Creatures/JenOrbsGRP", Top);
            Orb(room, "Orbs/Red", Left, red);
            Orb(room, "Orbs/Blue", Right, blue);
        };
        EnterReadyRoom("Room-S04R03");
        var jen = Room.GetComponentInChildren<JenChangeColorController>();

        // Order matters: red dropped on Jen gives red, tapping Jen resets to zero, and pressing
        // and releasing blue without moving gives blue. The drops then go blue (second) and red
        // (third), and only the third completes, leaving her red.
        Drag(Left, Top);
        Assert.Equal(red, jen.uvOffset);
        Tap(jen);
        Assert.Equal(Vector2.zero, jen.uvOffset);
        Press(Right);
        Release(Right);
        Assert.Equal(blue, jen.uvOffset);
        Drag(Right, Top);
        Assert.False(IsCompleted);
        Drag(Left, Top);
        Assert.True(IsCompleted);
        Assert.Equal(red, jen.uvOffset);

        // Single fails the test unless exactly one looping effects source exists; that source must
        // stop within 1.1 s of tapping home.
        var music = Hello.Audio.Effects.Sources.Single(pSource => pSource.loop);
        Assert.True(music.isPlaying);
        Tap(Views.GetView<ViewRoomNavigation>().homeButton);
        Run(1.1f);
        Assert.False(music.isPlaying);
    }

    /// <summary>
    /// All three components share one path and position, so the dragged object also carries the
    /// colour offset the room applies.
    /// </summary>
    private static void Orb(Transform pRoom, string pPath, Vector3 pPosition, Vector2 pOffset)
    {
        Add<DragElement>(pRoom, pPath, pPosition);
        Add<Animator>(pRoom, pPath, pPosition);
        Add<ChangeColorButton>(pRoom, pPath, pPosition).uvOffset = pOffset;
    }

    [Fact]
    public void S05R01AllItemsOnTinaComplete()
    {
        EnterTinaWithItems();
        Drag(Left, Top);
        Assert.False(IsCompleted);
        Drag(Right, Top);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S05R01ItemDroppedOnNothingComesOffTina()
    {
        EnterTinaWithItems();
        Drag(Left, Top);
        // Dropping the hat at (-6, 6), where nothing was placed, takes it off Tina; 1.1 s later it
        // must be back at Left, and with only the bag on her the room stays incomplete.
        Drag(Top, new Vector3(-6f, 6f, 0f));
        Drag(Right, Top);
        Run(1.1f);

        Assert.False(IsCompleted);
        Assert.Equal(Left, Room.transform.Find("Content/Items/Hat").position);
    }

    [Fact]
    public void S05R01ADropPlaysTheDropSoundAndTheLastDropTheCompleteSound()
    {
        EnterTinaWithItems();
        // The cast fails unless the room component is RoomS05R01; both sound fields are replaced
        // by settings whose single clip names Played can look for.
        var room = (RoomS05R01)Room;
        room.SfxTinaDropItem = Sound("drop");
        room.SfxTinaComplete = Sound("complete");

        Drag(Left, Top);
        // After one drop only "drop" may have played; the final drop adds "complete" after it.
        Assert.Equal(new[] { "drop" }, Played("drop", "complete"));
        Drag(Right, Top);
        Assert.Equal(new[] { "drop", "complete" }, Played("drop", "complete"));
    }

    private static AudioSetting Sound(string pClip)
    {
        var sound = ScriptableObject.CreateInstance<AudioSetting>();
        sound.clips = new[] { new AudioClip { name = pClip } };
        return sound;
    }

    private static string[] Played(params string[] pClips)
    {
        // Sources without a clip are skipped, names come back in source order, and a clip present
        // on two sources is listed twice.
        return Hello.Audio.Effects.Sources.Where(s => s.clip != null && pClips.Contains(s.clip.name)).Select(s => s.clip.name).ToArray();
    }

    private void EnterTinaWithItems()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/TinaGRP", Top);
            Add<DragElement>(room, "Content/Items/Hat", Left);
            Add<DragElement>(room, "Content/Items/Bag", Right);
        };
        EnterReadyRoom("Room-S05R01");
        // One second passes so the room is ready before the first drag.
        Run(1f);
    }

    [Fact]
    public void S05R02ThirdTapOnTinaCompletesAndLeavingFadesHerMusicOut()
    {
        EnterReadyRoom("Room-S05R02");
        var tina = Room.GetComponentInChildren<TinaFrontMovesController>();
        // The looping source is taken before any time passes. After next is tapped, the volume
        // must be between 0.4 and 0.6 at 0.5 s and 0 and stopped at 1.1 s.
        var music = Hello.Audio.Effects.Sources.Single(pSource => pSource.loop);
        Run(1f);

        Tap(tina);
        Tap(tina);
        Assert.False(IsCompleted);
        Tap(tina);
        Assert.True(IsCompleted);

        Tap(Views.GetView<ViewRoomNavigation>().nextButton);
        Run(0.5f);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Run(0.6f);
        Assert.Equal(0f, music.volume);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void S05R03TapPushesTinaThereAndTheTimeLimitCompletes()
    {
        EnterReadyRoom("Room-S05R03");
        var tina = Room.GetComponentInChildren<TinaFrontMovesController>().transform;

        // Nothing is placed at Right; the tap alone must bring Tina within 0.1 units of it in 3 s.
        // The limit then falls between 18 and 19.5 s after the tap.
        Press(Right);
        Release(Right);
        Run(3f);
        Assert.InRange((tina.position - Right).magnitude, 0f, 0.1f);
        Run(15f);
        Assert.False(IsCompleted);
        Run(1.5f);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S06R01WallyWantsTwoGoodBitesThenAllYummyFoodCompletes()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/WallyGRP", Top);
            Add<EdibleThing>(room, "Content/DinnerTable/CheeseGRP", Left);
            Add<EdibleThing>(room, "Content/DinnerTable/CarrotGRP", Right);
            Add<EdibleThing>(room, "Content/DinnerTable/ShrimpGRP", new Vector3(0f, -6f, 0f));
        };
        EnterReadyRoom("Room-S06R01");
        var wally = Room.GetComponentInChildren<EatFoodController>().character;
        Run(1f);
        // Wally must start sad; two drops leave the room incomplete, clear Sad within 1.1 s, and
        // the shrimp drop completes it.
        Assert.True(wally.GetBool("Sad"));

        Drag(Left, Top);
        Drag(Right, Top);
        Assert.False(IsCompleted);
        Run(1.1f);
        Assert.False(wally.GetBool("Sad"));
        Drag(new Vector3(0f, -6f, 0f), Top);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S06R02WipingEverySneezeCleanCompletes()
    {
        EnterSneezeRoom();
        var wally = Room.GetComponentInChildren<WallySneezeController>();

        Tap(wally);
        // The tap makes Wally sneeze and turn sad; both places must be scrubbed before Sad clears
        // and the room completes.
        Assert.True(wally.character.GetBool("Sad"));
        Scrub(Left);
        Assert.False(IsCompleted);
        Scrub(Right);
        Assert.False(wally.character.GetBool("Sad"));
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S06R02DoesNotCompleteBeforeASneeze()
    {
        EnterSneezeRoom();
        // Scrubbing before any tap on Wally must not complete the room, even after a further
        // second.
        Scrub(Left);
        Run(1f);
        Assert.False(IsCompleted);
    }

    private void EnterSneezeRoom()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/WallyGRP", Top);
            Add<Transform>(room, "Content/SpongeGRP", new Vector3(0f, -6f, 0f));
            Add<CleanableItem>(room, "SnotPlaces/A", Left);
            Add<CleanableItem>(room, "SnotPlaces/B", Right);
        };
        EnterReadyRoom("Room-S06R02");
        Run(1f);
    }

    private void Scrub(Vector3 pAt)
    {
        // The press lands on the sponge's current position to pick it up. Sixteen held frames then
        // alternate x offsets of -0.4 (even i) and +0.4 (odd i) around pAt, and the release
        // happens at pAt.
        Press(Room.GetComponentInChildren<SpongeController>().transform.position);
        for (int i = 0; i < 16; i++)
        {
            EngineHost.SetPointer(pAt + new Vector3(i % 2 * 0.8f - 0.4f, 0f, 0f), true);
            EngineHost.Step(FRAME);
        }
        Release(pAt);
    }

    [Fact]
    public void S06R03SwipingUpAndDownChangesWallysPitch()
    {
        EnterReadyRoom("Room-S06R03");
        var wally = Room.GetComponentInChildren<WallySingsPitchController>();

        Drag(Left, Left + new Vector3(0f, 5f, 0f));
        // A 5-unit upward swipe must give pitch 1.5 and an 8-unit downward swipe 0.7, compared to
        // three decimal places.
        Assert.Equal(1.5f, wally.pitch, 3);
        Drag(Left, Left + new Vector3(0f, -8f, 0f));
        Assert.Equal(0.7f, wally.pitch, 3);
    }
}
