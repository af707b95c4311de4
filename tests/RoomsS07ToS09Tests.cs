/*
 * Drives rooms S07R01 to S09R03 with the same GameHost pattern: roomContent places named objects
 * at computed positions, EnterReadyRoom opens the scene, and taps, drags and held-pointer scrubs
 * are followed by timed Run calls and checks of IsCompleted, animator flags, states and positions.
 * Several tests share setup helpers that return the components they act on, and All<T> gathers
 * components under the current room in hierarchy order, which the tests index by creation order.
 * Timing windows are checked on both sides, with one assertion just before a deadline and one just
 * after it.
 */
using System;
using UnityEngine;
using Xunit;

public class RoomsS07ToS09Tests : GameHost
{
    /// <summary>
    /// The order of Eaters is the order used for seats and foods, and FoodRoom pairs index i with
    /// preference value i.
    /// </summary>
    private static readonly string[] Eaters = { "FrankGRP", "JenGRP", "OliviaGRP", "TinaGRP", "WallyGRP" };

    private T[] All<T>() where T : Component
    {
        // The default Unity overload skips inactive objects, and tests rely on the array order
        // matching the order the objects were added.
        return Room.GetComponentsInChildren<T>();
    }

    [Fact]
    public void S07R01InkLandsLaterFartherAndWashingEveryFrankCompletes()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/OliviaGRP", new Vector3(0f, 5f, 0f));
            Add<SwipeHoverController>(room, "Content/Franks", Vector3.zero);
            Add<FrankInkedController>(room, "Content/Franks/Near", new Vector3(-4f, -2f, 0f));
            Add<FrankInkedController>(room, "Content/Franks/Far", new Vector3(6f, -4f, 0f));
            Add<ParticleSystem>(room, "Content/InkParticlesGRP/Ink", Vector3.zero);
        };
        EnterReadyRoom("Room-S07R01");
        var franks = All<FrankInkedController>();
        var moves = All<MoveS01R01>();
        // Waits until every MoveS01R01 is back at its startPosition, so taps land on objects that
        // have stopped moving.
        RunUntil(() => Array.TrueForAll(moves, x => x.transform.position == x.startPosition));

        // Tapping Olivia starts the ink. At 1.2 s only the near Frank is inked; the far one
        // follows by 1.6 s.
        Tap(Room.GetElement<Transform>("*/OliviaGRP"));
        Assert.True(Room.GetElement<Transform>("*/InkParticlesGRP").GetComponentInChildren<ParticleSystem>().isPlaying);
        Run(1.2f);
        Assert.True(franks[0].isSad);
        Assert.False(franks[1].isSad);
        Run(0.4f);
        Assert.True(franks[1].isSad);

        // A tap washes the near Frank; a drag from him to the far Frank washes the second, and
        // only then does the room complete.
        Tap(franks[0]);
        Assert.False(franks[0].isSad);
        Assert.False(IsCompleted);
        Drag(franks[0].transform.position, franks[1].transform.position);
        Assert.True(IsCompleted);
    }

    private OliviaHiccupsController StartleRoom()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/OliviaGRP", new Vector3(0f, 6f, 0f));
            Add<YesNoController>(room, "Content/Franks/Frank1", new Vector3(-5f, -5f, 0f));
            Add<YesNoController>(room, "Content/Franks/Frank2", new Vector3(5f, -5f, 0f));
        };
        EnterReadyRoom("Room-S07R02");
        // Returns the first OliviaHiccupsController found under the room.
        return All<OliviaHiccupsController>()[0];
    }

    private void PopABubble()
    {
        // The lambda is evaluated again on each poll and matches a bubble whose name starts with
        // "Bubble [In Use]" and whose 2D collider is enabled; its position is read just before the
        // press.
        Func<BubblePopController> flying = () => Array.Find(All<BubblePopController>(), b => b.name.StartsWith("Bubble [In Use]") && b.collider2D.enabled);
        RunUntil(() => flying() != null);
        var at = flying().transform.position;
        Press(at);
        Release(at);
    }

    [Fact]
    public void S07R02ThirdStartleStopsTheHiccupsAndCompletes()
    {
        // Three pops are needed: after two the room is incomplete, and the third both completes it
        // and ends the hiccups.
        var olivia = StartleRoom();
        PopABubble();
        PopABubble();
        Assert.False(IsCompleted);
        PopABubble();
        Assert.True(IsCompleted);
        Assert.False(olivia.HasHiccups());
    }

    [Fact]
    public void S07R02StartleCountRestartsWithANewHiccupRun()
    {
        var olivia = StartleRoom();
        PopABubble();
        PopABubble();
        PopABubble();
        // After the first three pops and 1.1 s, tapping Olivia starts a new hiccup run that again
        // needs three pops, so the count starts over rather than carrying on.
        Run(1.1f);

        Tap(olivia);
        Assert.True(olivia.HasHiccups());
        PopABubble();
        PopABubble();
        Assert.True(olivia.HasHiccups());
        PopABubble();
        Assert.False(olivia.HasHiccups());
    }

    [Fact]
    public void S07R03FourthColourDropCompletes()
    {
        // Entries are paired by index: drop i sits at (4i - 6, 2), colour i directly below it at y
        // = -5, and frank i at (4i - 4, -2); for i = 0 that is (-6, 2), (-6, -5) and (-4, -2).
        var drops = new[] { "DropElementHead", "DropElementMiddleLegs", "DropElementLeftLegs", "DropElementRightLegs" };
        var franks = new[] { "FrankPurpleGRP", "FrankGRP", "FrankPinkGRP", "FrankGreenGRP" };
        roomContent = room =>
        {
            Add<Transform>(room, "Content/OliviaGRP", new Vector3(0f, 5f, 0f));
            for (int i = 0; i < 4; i++)
            {
                Add<DropElement>(room, drops[i], new Vector3(4f * i - 6f, 2f, 0f));
                Add<DragElement>(room, "Colours/Colour" + (i + 1) + "GRP", new Vector3(4f * i - 6f, -5f, 0f));
                Add<SimpleButton>(room, "Creatures/" + franks[i], new Vector3(4f * i - 4f, -2f, 0f));
            }
        };
        EnterReadyRoom("Room-S07R03");
        var purple = Room.GetElement<YesNoController>("Creatures/FrankPurpleGRP").character;

        for (int i = 0; i < 4; i++)
        {
            Assert.False(IsCompleted);
            // Each drag moves colour i straight up onto drop i, and all four are needed to
            // complete.
            Drag(new Vector3(4f * i - 6f, -5f, 0f), new Vector3(4f * i - 6f, 2f, 0f));
        }

        Assert.True(IsCompleted);
        // After the drops the head offset must be (0.665, 0), the purple Frank must show Yes or
        // Tap, and the first colour must be back at its start.
        Assert.Equal(new Vector2(0.665f, 0f), Room.GetElement<YesNoController>("*/OliviaGRP").partOffsets[(int)YesNoController.Part.HEAD]);
        Assert.True(purple.GetBool("Yes") || purple.GetBool("Tap"));
        Assert.Equal(new Vector3(-6f, -5f, 0f), All<DragElement>()[0].transform.position);
    }

    /// <summary>Scrubs each dirty one in turn, the tool going back and forth over it.</summary>
    private void CleaningRoom(string pScene, string pTool, params string[] pDirty)
    {
        roomContent = room =>
        {
            // The tool sits at z = -1, and dirty item i at x = 8i - 4, so two items go to -4 and
            // 4.
            Add<Transform>(room, "Content/" + pTool, new Vector3(0f, -4f, -1f));
            for (int i = 0; i < pDirty.Length; i++)
            {
                Add<Transform>(room, "Content/" + pDirty[i], new Vector3(8f * i - 4f, 0f, 0f));
            }
        };
        EnterReadyRoom(pScene);
        Run(0.5f);
        var tool = Room.GetElement<Transform>("*/" + pTool);

        foreach (var dirty in pDirty)
        {
            Assert.False(IsCompleted);
            var target = Room.GetElement<Transform>("*/" + dirty).position;
            // The press targets the tool's current position because the previous scrub may have
            // moved it; twenty held frames then alternate -0.4 and +0.4 around the target.
            Press(tool.position);
            for (int i = 0; i < 20; i++)
            {
                EngineHost.SetPointer(target + new Vector3(i % 2 == 0 ? -0.4f : 0.4f, 0f, 0f), true);
                EngineHost.Step(FRAME);
            }
            Release(target);
        }
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S08R01ScrubbingJenAndWallyCompletes()
    {
        CleaningRoom("Room-S08R01", "SmallSpongeGRP", "JenDirtyGRP", "WallyDirtyGRP");
    }

    [Fact]
    public void S08R02BrushingWallysTeethCompletes()
    {
        CleaningRoom("Room-S08R02", "ToothbrushGRP", "WallyDirtyTeethGRP");
    }

    [Fact]
    public void S08R03ThreeClothesOnWallyComplete()
    {
        roomContent = room =>
        {
            Add<Transform>(room, "Content/WallyGRP", new Vector3(0f, 2f, 0f));
            for (int i = 0; i < 4; i++)
            {
                // Positions 0 to 3 go at x = -4.5, -1.5, 1.5 and 4.5, and clothes 0 to 2 at x =
                // -4.5, -1.5 and 1.5.
                Add<ClothPosition>(room, "Content/WallyGRP/Position" + i, new Vector3(3f * i - 4.5f, 4f, 0f));
            }
            for (int i = 0; i < 3; i++)
            {
                Add<ClothItem>(room, "Content/Clothes/Cloth" + i, new Vector3(3f * i - 4.5f, -5f, 0f));
            }
        };
        EnterReadyRoom("Room-S08R03");
        Run(0.5f);
        var clothes = All<ClothItem>();

        // A drop at (0, -1), near no position, must send cloth 0 back to its start.
        Drag(clothes[0].transform.position, new Vector3(0f, -1f, 0f));
        Assert.Equal(new Vector3(-4.5f, -5f, 0f), clothes[0].transform.position);
        for (int i = 0; i < 3; i++)
        {
            Assert.False(IsCompleted);
            // Cloth i goes to x = 3i - 1.5, that is, to Positions 1, 2 and 3; Position 0 stays
            // empty.
            Drag(clothes[i].transform.position, new Vector3(3f * i - 1.5f, 4f, 0f));
        }
        Assert.True(IsCompleted);
    }

    [Fact]
    public void S09R01FifthFoodInTheBowlCompletesAndFoodComesBack()
    {
        roomContent = room =>
        {
            for (int i = 0; i < 3; i++)
            {
                Add<tk2dUIItem>(room, "Content/9_1_Things/Food" + i, new Vector3(4f * i - 4f, -5f, 0f));
            }
        };
        EnterReadyRoom("Room-S09R01");
        var gegg = All<GeggController>()[0].character;
        var food = All<MoveByCurve>();

        // Tapping all three counts three in the animator's Amount; after 6 s food 0 is back at its
        // start at unit scale, so it can be tapped again.
        Array.ForEach(food, Tap);
        Run(6f);
        Assert.Equal(3, gegg.GetInteger("Amount"));
        Assert.Equal(new Vector3(-4f, -5f, 0f), food[0].transform.position);
        Assert.Equal(Vector3.one, food[0].transform.localScale);

        Tap(food[0]);
        Tap(food[1]);
        // The fifth food completes the room between 0.9 and 1.1 s after the taps, with Amount at
        // 5.
        Run(0.9f);
        Assert.False(IsCompleted);
        Run(0.2f);
        Assert.True(IsCompleted);
        Assert.Equal(5, gegg.GetInteger("Amount"));
    }

    [Fact]
    public void S09R02AllSittingCompletesThenTheySwimOff()
    {
        roomContent = room =>
        {
            for (int i = 0; i < 5; i++)
            {
                // Character i stands at (4i - 8, -4) and its seat is straight above it at y = 3.
                Add<SitByTableController>(room, "Characters/" + Eaters[i], new Vector3(4f * i - 8f, -4f, 0f)).seat = new Vector3(4f * i - 8f, 3f, 0f);
            }
        };
        EnterReadyRoom("Room-S09R02");
        var characters = All<SitByTableController>();
        Run(0.5f);

        // A drop at (-8, 0), short of the seat, must not make the character sit.
        Drag(characters[0].transform.position, new Vector3(-8f, 0f, 0f));
        Assert.NotEqual(SitByTableController.SitState.SITTING, characters[0].sitState);
        Run(1f);
        foreach (var character in characters)
        {
            Drag(character.transform.position, character.seat);
        }
        // Every character must be sitting while the room is still incomplete; completion comes
        // within 1.6 s, and 3 s later all must be swimming.
        Assert.All(characters, x => Assert.Equal(SitByTableController.SitState.SITTING, x.sitState));
        Assert.False(IsCompleted);
        Run(1.6f);
        Assert.True(IsCompleted);
        Run(3f);
        Assert.All(characters, x => Assert.Equal(SitByTableController.SitState.SWIMMING, x.sitState));
    }

    private DragElement[] FoodRoom()
    {
        var foods = "BlueThingGRP,GrassGRP,PlanktonGRP,ShrimpGRP,WormsGRP".Split(',');
        roomContent = room =>
        {
            for (int i = 0; i < 5; i++)
            {
                Add<Transform>(room, "Characters/" + Eaters[i], new Vector3(4f * i - 8f, 3f, 0f));
                // Food i lies at (4i - 8, -4) under eater i at y = 3; foods 0 to 3 take preference
                // i, and the fifth takes ALL.
                Add<EdibleThing>(room, "Content/DinnerTable/DinnerTable/" + foods[i], new Vector3(4f * i - 8f, -4f, 0f))
                    .preferCharacters = new[] { i < 4 ? (EdibleThing.PreferCharacter)i : EdibleThing.PreferCharacter.ALL };
            }
        };
        EnterReadyRoom("Room-S09R03");
        Run(1.5f);
        return All<DragElement>();
    }

    [Fact]
    public void S09R03EveryFoodEatenByOneWhoLikesItCompletesWithADance()
    {
        var foods = FoodRoom();

        for (int i = 0; i < 5; i++)
        {
            Assert.False(IsCompleted);
            // Each food is dragged straight up onto the eater whose index matches its preference.
            Drag(foods[i].transform.position, new Vector3(4f * i - 8f, 3f, 0f));
        }

        Assert.True(IsCompleted);
        Assert.All(All<EatFoodController>(), x => Assert.True(x.character.GetBool("Dance")));
    }

    [Fact]
    public void S09R03FoodRefusedGoesBack()
    {
        // Index 3 is the shrimp at x = 4·3 - 8 = 4, whose preference index differs from that of
        // the first eater. Refused, it makes that eater sad and must be back at (4, -4) after 1.1
        // s without completing the room.
        var shrimp = FoodRoom()[3];
        var frank = All<EatFoodController>()[0];

        Drag(shrimp.transform.position, frank.transform.position);
        Assert.True(frank.character.GetBool("Sad"));
        Run(1.1f);
        Assert.Equal(new Vector3(4f, -4f, 0f), shrimp.transform.position);
        Assert.False(IsCompleted);
    }
}
