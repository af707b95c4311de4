/*
 * Plays rooms S01R01 to S03R03 through the GameHost harness. Each test sets roomContent to place
 * the objects the room looks up by name, enters the room's scene, then drives it with taps, drags
 * and touches. It then checks animator flags, audio, particles and completion. Room objects are
 * reached by paths under the room's transform, and private room state is read by reflection.
 * Completion is read from the navigation's next button and is timed by running frames for set
 * numbers of seconds.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoomsS01ToS03Tests : GameHost
{
    /// <summary>
    /// Object names under the room; S01R01 and S01R03 lay them out with Row.
    /// </summary>
    private static readonly string[] Characters = { "OliviaGRP", "WallyGRP", "JenGRP", "TinaGRP", "FrankGRP" };

    /// <summary>Scene content: the named objects side by side, 4 units apart, at height pY.</summary>
    private static void Row(Transform pRoom, string pPrefix, string[] pNames, float pY)
    {
        // x is -8 + 4i, so five names land at x = -8, -4, 0, 4 and 8.
        for (int i = 0; i < pNames.Length; i++)
        {
            Add<Transform>(pRoom, pPrefix + pNames[i], new Vector3(-8f + 4f * i, pY, 0f));
        }
    }

    private T Find<T>(string pPath) where T : Component
    {
        // The path is relative to the room's own transform, for example "Content/DropTarget".
        return Room.transform.Find(pPath).GetComponent<T>();
    }

    private void DropOn(Component pThing, Component pTarget)
    {
        // Uses world positions directly as pointer positions, unlike Tap, which first converts
        // through ScreenPoint.
        Drag(pThing.transform.position, pTarget.transform.position);
    }

    private void EnterS01R01()
    {
        // Must be set before entering, because BuildScene applies roomContent when the scene is
        // built.
        roomContent = room =>
        {
            Add<DropElement>(room, "Content/DropTarget", new Vector3(6f, 4f, 0f));
            Row(room, "Content/", Characters, -4f);
        };
        EnterReadyRoom("Room-S01R01");
        Run(1.5f);
    }

    private Transform S01R01Target
    {
        // Reads the room's private targetCharacter by reflection. Its name matches one of the
        // Characters objects, so it can be used to pick the DragElement to drop.
        get { return ((Component)typeof(RoomS01R01).GetField("targetCharacter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Room)).transform; }
    }

    [Fact]
    public void S01R01MatchingEveryCharacterToItsSilhouetteCompletes()
    {
        EnterS01R01();
        var dropTarget = Find<DropElement>("Content/DropTarget");

        // Each round drags whichever character is the current target, then waits 2.1 s. The room
        // must not complete until all five have been matched.
        for (int i = 0; i < Characters.Length; i++)
        {
            Assert.False(IsCompleted);
            DropOn(Find<DragElement>("Content/" + S01R01Target.name), dropTarget);
            Run(2.1f);
        }

        Assert.True(IsCompleted);
    }

    [Fact]
    public void S01R01AWrongCharacterSaysNoAndGoesBack()
    {
        EnterS01R01();
        var target = S01R01Target;
        // Picks the first character whose name differs from the current target.
        var wrong = Find<YesNoController>("Content/" + Characters.First(name => name != target.name));

        DropOn(wrong, Find<DropElement>("Content/DropTarget"));

        Assert.True(wrong.character.GetBool("No"));
        Assert.False(target.GetComponent<YesNoController>().character.GetBool("Yes"));
        Run(1.1f);
        // After 1.1 s the wrongly dropped character is back at its start position, and Assert.Same
        // shows the target did not change.
        Assert.True(wrong.GetComponent<MoveS01R01>().IsAtStartPosition);
        Assert.Same(target, S01R01Target);
    }

    private static readonly string[] Creatures = { "Olivia", "Frank", "Jen", "Tina", "Wally" };

    private void EnterS01R02()
    {
        // The five buttons lie along y = -4 under Buttons/, and the place found creatures go to is
        // at (0, 4).
        roomContent = room =>
        {
            Row(room, "Buttons/", Creatures, -4f);
            Add<FoundPlace>(room, "Content/Found-Position", new Vector3(0f, 4f, 0f));
        };
        EnterReadyRoom("Room-S01R02");
    }

    [Fact]
    public void S01R02FindingAllFiveCreaturesCompletes()
    {
        EnterS01R02();

        foreach (var name in Creatures)
        {
            Tap(Find<SimpleButton>("Buttons/" + name));
        }

        // Wally, the last one tapped, has moved exactly onto Found-Position.
        Assert.Equal(new Vector3(0f, 4f, 0f), Find<ClickToFindController>("Creatures/Wally").transform.position);
        // Completion must come between 0.9 s and 1.1 s after the last tap.
        Run(0.9f);
        Assert.False(IsCompleted);
        Run(0.2f);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S01R02FindingOneCreatureFiveTimesDoesNotComplete()
    {
        EnterS01R02();

        // Five taps on the same button are not five finds, so the room stays incomplete.
        for (int i = 0; i < Creatures.Length; i++)
        {
            Tap(Find<SimpleButton>("Buttons/Olivia"));
        }
        Run(1.1f);

        Assert.False(IsCompleted);
    }

    [Fact]
    public void S01R03CreaturesJamOnATapAndTheTimeLimitCompletes()
    {
        // The five creatures lie along y = 0 under Creatures/.
        roomContent = room => Row(room, "Creatures/", Characters, 0f);
        EnterReadyRoom("Room-S01R03");
        Run(2f);
        var olivia = Find<ToggleMusicController>("Creatures/OliviaGRP");
        var frank = Find<ToggleMusicController>("Creatures/FrankGRP");
        var drum = Find<Animator>("LeftFrontDrum");
        var tunes = Find<ParticleSystem>("LeftTuneParticlesGRP/TuneParticles/TunesParticles");

        // Two creatures are started. Olivia's volume is full, the drum starts and the tune
        // particles play.
        Tap(olivia);
        Tap(frank);
        Assert.True(olivia.isPlaying && frank.isPlaying);
        Assert.Equal(1f, olivia.audioSource.volume);
        Assert.True(drum.GetBool("StartDrumming"));
        Assert.True(tunes.isPlaying);

        // Stopping Olivia silences her and stops the drum, but the tunes keep playing while Frank
        // still plays.
        Tap(olivia);
        Assert.True(drum.GetBool("StopDrumming"));
        Assert.Equal(0f, olivia.audioSource.volume);
        Assert.True(tunes.isPlaying);
        Tap(frank);
        Assert.False(tunes.isPlaying);

        // Completion must come between 15 s and 18 s after the last tap.
        Run(15f);
        Assert.False(IsCompleted);
        Run(3f);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S02R01WakingOliviaCompletesASecondLater()
    {
        EnterReadyRoom("Room-S02R01");
        var sleeper = Room.GetComponentInChildren<SleepController>();
        // Dance is already on before any input.
        Assert.True(Room.GetComponentInChildren<DanceController>().character.GetBool("Dance"));

        Tap(sleeper);

        Assert.True(sleeper.isAwake);
        // Completion must come between 0.9 s and 1.1 s after the tap.
        Run(0.9f);
        Assert.False(IsCompleted);
        Run(0.2f);
        Assert.True(IsCompleted);
    }

    private EatFoodController EnterS02R02()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/OliviaGRP", new Vector3(0f, 4f, 0f));
            var foods = new[] { "FoodGrassGRP", "FoodIcecreamGRP", "FoodShrimpsGRP" };
            for (int i = 0; i < foods.Length; i++)
            {
                // Only the first food is yucky. For example, i = 0 puts the grass at (-4, -4) as
                // Yucky, and i = 2 puts the shrimps at (4, -4) as Yummy.
                var taste = i == 0 ? EdibleThing.Taste.Yucky : EdibleThing.Taste.Yummy;
                Add<EdibleThing>(room, "Content/DinnerTable/" + foods[i], new Vector3(-4f + 4f * i, -4f, 0f)).taste = taste;
            }
        };
        EnterReadyRoom("Room-S02R02");
        Run(1f);
        return Room.GetComponentInChildren<EatFoodController>();
    }

    private DragElement Food(string pName)
    {
        return Find<DragElement>("Content/DinnerTable/" + pName);
    }

    [Fact]
    public void S02R02EatingAllTheYummyFoodCompletesWithADance()
    {
        var olivia = EnterS02R02();

        // One yummy food is not enough; the second completes the room.
        DropOn(Food("FoodIcecreamGRP"), olivia);
        Assert.False(IsCompleted);
        DropOn(Food("FoodShrimpsGRP"), olivia);

        Assert.True(IsCompleted);
        Assert.True(olivia.character.GetBool("Dance"));
    }

    [Fact]
    public void S02R02ARefusalBlocksCompletionUntilSheHasRecoveredAndIsFedAgain()
    {
        var olivia = EnterS02R02();
        var grass = Food("FoodGrassGRP");
        var start = grass.transform.position;

        DropOn(grass, olivia);
        Assert.True(olivia.character.GetBool("Sad"));
        // These two drops happen while Olivia is sad and must not count toward completion.
        DropOn(Food("FoodIcecreamGRP"), olivia);
        DropOn(Food("FoodShrimpsGRP"), olivia);
        Run(1.1f);
        Assert.False(olivia.character.GetBool("Sad"));
        Assert.False(IsCompleted);
        // The refused grass has returned to its start position.
        Assert.Equal(start, grass.transform.position);

        Run(2f);
        // Once she has recovered, one further drop of the ice cream, which is still on the table,
        // completes the room.
        DropOn(Food("FoodIcecreamGRP"), olivia);
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S02R03DrumsAnswerTouchesAndTheButtonTogglesOlivia()
    {
        roomContent = room =>
        {
            // The button and its Tom animator share the point (-6, -3), where the touch below
            // lands.
            Add<DrumAnimationButton>(room, "Content/TomGRP", new Vector3(-6f, -3f, 0f));
            Add<Animator>(room, "Content/TomGRP/Tom", new Vector3(-6f, -3f, 0f));
        };
        EnterReadyRoom("Room-S02R03");
        Run(1f);
        var olivia = Room.GetComponentInChildren<OliviaDrumController>();
        var tom = Find<Animator>("Content/TomGRP/Tom");

        Assert.True(olivia.character.GetBool("Drumming"));
        // The toggle stops both Olivia's drumming and her hi-hat.
        Tap(Find<Button>("Button-Toggle-Drumming"));
        Assert.False(olivia.character.GetBool("Drumming"));
        Assert.False(olivia.hiHatAnimator.GetBool("Drumming"));

        EngineHost.SetTouches(new Touch { position = new Vector2(-6f, -3f), phase = TouchPhase.Began });
        Run(FRAME);
        Assert.True(tom.GetBool("HitDrum"));
        // The trigger is cleared by hand. It must stay clear for the next 0.4 s and be set again
        // within the 0.1 s after that.
        tom.ResetTrigger("HitDrum");
        Run(0.4f);
        Assert.False(tom.GetBool("HitDrum"));
        Run(0.1f);
        Assert.True(tom.GetBool("HitDrum"));
    }

    [Fact]
    public void S03R01PoppingNineBubblesOverFrankCleansHimAndCompletes()
    {
        roomContent = room =>
        {
            // A 10 by 10 box around Frank at (0, 2).
            Add<BoxCollider2D>(room, "Content/FrankGRP", new Vector3(0f, 2f, 0f)).size = new Vector2(10f, 10f);
            Add<Transform>(room, "Content/SpongeGRP", new Vector3(0f, -3f, 0f));
        };
        EnterReadyRoom("Room-S03R01");
        var dirt = Find<ParticleSystem>("DirtParticles");

        for (int popped = 0; popped < 9; popped++)
        {
            Assert.False(IsCompleted);
            BubblePopController bubble = null;
            // Runs frame by frame until some bubble's collider is enabled, then taps that bubble.
            while (bubble == null)
            {
                Run(FRAME);
                bubble = Room.GetComponentsInChildren<BubblePopController>().FirstOrDefault(b => b.collider2D.enabled);
            }
            Tap(bubble);
        }

        Assert.True(IsCompleted);
        // Nine pops complete the room and stop the dirt particles.
        Assert.False(dirt.isPlaying);
    }

    [Fact]
    public void S03R02ThreeColourDropsCompleteAndATapRecoloursFrank()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Creatures/FrankGRP", new Vector3(0f, 5f, 0f));
            // The prefix and the names join into DropElementHead, DropElementMiddle and
            // DropElementTail under FrankGRP, at x = -8, -4 and 0 with y = 1.
            Row(room, "Creatures/FrankGRP/DropElement", new[] { "Head", "Middle", "Tail" }, 1f);
            Row(room, "Colours/", new[] { "Colour1GRP", "Colour2GRP", "Colour3GRP", "Colour4GRP", "Colour5GRP" }, -5f);
        };
        EnterReadyRoom("Room-S03R02");
        Run(1f);
        var frank = Room.GetComponentInChildren<FrankChangeColorController>();

        DropOn(Find<DragElement>("Colours/Colour1GRP"), Find<DropElement>("Creatures/FrankGRP/DropElementHead"));
        DropOn(Find<DragElement>("Colours/Colour2GRP"), Find<DropElement>("Creatures/FrankGRP/DropElementMiddle"));
        Assert.False(IsCompleted);
        DropOn(Find<DragElement>("Colours/Colour3GRP"), Find<DropElement>("Creatures/FrankGRP/DropElementTail"));

        Assert.True(IsCompleted);
        // Each part gets its own offset from the colour dropped on it.
        Assert.Equal(new[] { new Vector2(.335f, -.325f), new Vector2(0f, -.33f), new Vector2(.666f, -.333f) }, new[] { frank.partOffsets[0], frank.partOffsets[1], frank.partOffsets[2] });
        // After two taps, every part has the offset of the first colour, (.335, -.325).
        Tap(frank);
        Tap(frank);
        Assert.All(frank.partOffsets.Values, offset => Assert.Equal(new Vector2(.335f, -.325f), offset));
    }

    [Fact]
    public void S03R03FranksToggleTheirFishJamTracks()
    {
        var names = new[] { "FrankGreenGRP", "FrankGRP", "FrankPurpleGRP", "FrankPinkGRP" };
        roomContent = room => Row(room, "Creatures/", names, 0f);
        EnterReadyRoom("Room-S03R03");
        Run(1.5f);
        // The four Franks lie at x = -8, -4, 0 and 4 with y = 0.
        var franks = names.Select(name => Find<ToggleMusicController>("Creatures/" + name)).ToArray();

        foreach (var frank in franks)
        {
            Tap(frank);
        }
        // A second tap stops the second Frank and silences it, while the others keep playing.
        Tap(franks[1]);

        Assert.Equal(new[] { true, false, true, true }, franks.Select(frank => frank.isPlaying));
        Assert.Equal(0f, franks[1].audioSource.volume);
    }
}
