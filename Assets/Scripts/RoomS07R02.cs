/*
 * Runs a room where Olivia hiccups and the player pops bubbles drifting up from the Franks to
 * startle her, and three startles cure the hiccups and complete the objectives. Bubbles come from
 * a Pool built on each entry, using the Setup, Cleanup and Create callbacks to reuse instances.
 * Update drives three timers and inputs: scheduled hiccups, periodic bubble release, and popping
 * any bubble under a held mouse button. A pop stamps timeLastBubblePop, which briefly blocks
 * Hiccup, and it also postpones the next scheduled hiccup. Tapping Olivia hiccups directly, and
 * restarts the hiccups if they were cured.
 */
using System;
using Hello;
using Hello.Collections;
using Hello.Validation;
using UnityEngine;

public class RoomS07R02 : BaseRoom
{
    public AudioSetting SfxHiccup;
    public AudioSetting SfxStartled;
    public Camera mainCamera;

    private OliviaHiccupsController character;
    private YesNoController[] franks;
    private tk2dUIItem characterButton;
    private BubblePopController bubbleTemplate;
    private MoveTargetS01R01 moveCharacter;
    private Pool pool;
    /// <summary>
    /// Next automatic bubble release; MaxValue keeps Update from releasing any until RoomIsReady
    /// schedules one.
    /// </summary>
    private float bubbleAt = float.MaxValue;
    private bool hasHiccups = true;
    private bool right = true;
    private int bubbleCount;
    private int startledCount;
    /// <summary>
    /// Hiccup returns early within this many seconds of timeLastBubblePop, so a pop at t = 10
    /// blocks hiccups until t = 11.
    /// </summary>
    private float bubblePopTimeout = 1f;
    private float timeLastBubblePop;
    private float doHiccupAt;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        character = GetElement<OliviaHiccupsController>("*/OliviaGRP");
        moveCharacter = GetElement<MoveTargetS01R01>("*/OliviaGRP");

        characterButton = GetElement<tk2dUIItem>("*/OliviaGRP");

        var frankParent = GetElement<Transform>("*/Franks");
        franks = frankParent.GetComponentsInChildren<YesNoController>();
        franks.ForEach(x =>
            {
                x.gameObject.GetOrAddComponent<tk2dUIItem>();
                x.gameObject.GetOrAddComponent<MoveS01R01>();
            });

        bubbleTemplate = GetElement<BubblePopController>("*/SpongeBubbles");
    }

    public override void EnterRoom()
    {
        ResumeRoom();
        startledCount = 0;

        // A fresh pool on each entry, registering the "Bubble" template with the setup, cleanup
        // and create callbacks below.
        pool = new Pool();
        pool.AddPrefab(bubbleTemplate, "Bubble",
            SetupBubble, CleanupBubble, CreateBubble, 15);

        foreach (var f in franks)
        {
            f.StartCharacter();
            f.gameObject.GetComponent<tk2dUIItem>().OnClickUIItem += HandleOnClickAFrank;

            // Same random pick of one of six texture cells in a 3 by 2 grid as the ink room: i % 3
            // is the column and i / 3 the row.
            var i = UnityEngine.Random.Range(0, 6);
            f.SetUvOffset(new Vector2(0.3333f * (i % 3), -0.3333f * (i / 3)));

            var moveF = f.gameObject.GetComponent<MoveS01R01>();
            moveF.DisappearBelowScene(false);
        }

        moveCharacter.SnapToAbove();

        characterButton.OnClick += Hiccup;
    }

    public override void RoomIsReady()
    {
        foreach (var f in franks)
        {
            var moveF = f.gameObject.GetComponent<MoveS01R01>();
            moveF.ToStartFromDisappearWithDelay(UnityEngine.Random.Range(1, 1.5f));
        }

        moveCharacter.ToStart(1f);
        character.StartCharacter();
        // The first scheduled hiccup comes 2 seconds after the room is ready, and the first bubble
        // after 3.
        doHiccupAt = Time.time + 2;
        bubbleAt = Time.time + 3;
    }


    void ReleaseBubbles(tk2dUIItem obj)
    {
        // The integer Range excludes its maximum, so each call releases 1 or 2 bubbles.
        var count = UnityEngine.Random.Range(1, 3);

        for (var i = 0; i < count; i++)
        {
            var bubble = pool.GetOrCreate<BubblePopController>("Bubble");
            // Each bubble starts within one unit of the Frank in x and y, and 2 units toward
            // negative z.
            bubble.StartBubble(obj.transform.position 
                + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), -2));
        }
    }

    void ReleaseBubble()
    {
        ReleaseBubbles(franks.Random().GetComponent<tk2dUIItem>());
    }

    void CleanupBubble(BubblePopController obj)
    {
        obj.name = "Bubble [Free]";
        obj.StopCharacter();
        // Disabling the collider keeps a freed bubble out of the OverlapPointAll hit test in
        // Update; z -100 moves it out of the way.
        obj.collider2D.enabled = false;
        obj.transform.SetLocalPositionZ(-100);
    }

    void SetupBubble(BubblePopController obj, PoolCollection<BubblePopController> pool)
    {
        // bubbleCount only makes each in-use name unique; nothing else reads it.
        obj.name = "Bubble [In Use] " + bubbleCount++;
        obj.gameObject.SetActive(true);
        obj.transform.SetLocalPositionZ(0);
        // Gives the bubble its owning collection.
        obj.SetPoolCollection(pool);
        obj.StartCharacter();
    }

    BubblePopController CreateBubble(BubblePopController prefab)
    {
        var t = (BubblePopController)Instantiate(prefab);
        // Bubbles are parented to the room so they live under its hierarchy.
        t.transform.parent = transform;

        return t;
    }

    void HandleOnClickAFrank(tk2dUIItem obj)
    {
        obj.GetComponent<YesNoController>().Tap();
        ReleaseBubbles(obj);
    }

    void Hiccup()
    {
        if (Time.time - timeLastBubblePop < bubblePopTimeout)
            return;

        // Once the hiccups have been cured, a tap starts them again and resets the startle count;
        // isCompleted keeps a second cure from completing twice.
        if (!character.HasHiccups())
        {
            hasHiccups = true;
            startledCount = 0;
            character.StartHiccups();
        }

        right = !right;

        if (right)
        {
            character.HiccupsLeft();
        }
        else
        {
            character.HiccupsRight();
        }

        if (SfxHiccup != null)
            SfxHiccup.Play(0, 1);
    }

    protected override void Update()
    {
        base.Update();

        // Paused rooms skip all timers and input.
        if (_isPaused)
            return;

        if (character.HasHiccups()
            && doHiccupAt < Time.time)
        {
            // The integer Range gives 3 or 4 seconds until the next scheduled hiccup.
            doHiccupAt = Time.time + UnityEngine.Random.Range(3, 5);
            Hiccup();
        }

        if (bubbleAt < Time.time)
        {
            // The next bubble comes after 1 to 2 seconds.
            bubbleAt = Time.time + UnityEngine.Random.Range(1f, 2f);
            ReleaseBubble();
        }

        // Checked every frame while the button is held, so dragging across bubbles pops each one
        // it touches.
        if (Input.GetMouseButton(0))
        {
            var p = mainCamera.ScreenToWorldPoint(Input.mousePosition);

            var hits = Physics2D.OverlapPointAll(p);

            BubblePopController bubble = null;
            bool proper = false;

            // Every bubble under the point gets Pop called; bubble ends as the last one found, and
            // proper records whether any Pop returned true.
            foreach (var h in hits)
            {
                var b = h.gameObject.GetComponent<BubblePopController>();
                if (b != null)
                {
                    bubble = b;
                    if (b.Pop())
                    {
                        timeLastBubblePop = Time.time;
                        proper = true;
                    }

                }
            }

            if (bubble != null && proper)
            {
                bubble.PlayBubbles();
                character.Startled();

                if (SfxStartled != null)
                    SfxStartled.Play(0, 1);


                // Pre-increment makes the third startle since the last reset stop the hiccups and
                // complete the objectives.
                if (++startledCount == 3)
                {
                    character.StopHiccups();

                    if (!isCompleted)
                        CompleteObjectives();
                }

                // A successful pop postpones the next scheduled hiccup by 10 to 15 seconds.
                doHiccupAt = Time.time + UnityEngine.Random.Range(10f, 15f);
            }
        }

    }

    public override void AboutToLeaveRoom()
    {
        moveCharacter.ToRight(0f, 1f);
        franks.ForEach(x =>
        {
            // Franks get a MoveTargetS01R01 here if they lack one, so they can move off to the
            // right with Olivia; their click handlers are removed at the same time.
            x.gameObject.GetOrAddComponent<MoveTargetS01R01>().ToRight(0f, 1f);
            x.gameObject.GetOrAddComponent<tk2dUIItem>().OnClickUIItem -= HandleOnClickAFrank;
        });
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        character.StopCharacter();
        franks.ForEach(x =>
        {
            x.StopCharacter();
        });

        // Removes the handler added in EnterRoom, so a later entry does not subscribe it twice.
        characterButton.OnClick -= Hiccup;
    }
}
