/*
 * Runs a room where Olivia hiccups on a timer or on tap, spraying ink that dirties the Franks
 * after a delay based on distance. Swiping over a sad Frank cleans it with bubbles, and the
 * objectives complete when no Frank is sad. OnValidateComponent gives each Frank a random texture
 * cell plus click and move components. EnterRoom hides the Franks below the scene, and RoomIsReady
 * brings them back and starts the hiccup timer. HandleOnClick is the shared hiccup path for taps
 * and the timer in Update.
 */
using System;
using Hello;
using Hello.Validation;
using UnityEngine;

public class RoomS07R01 : BaseRoom
{
    public AudioSetting SfxFrankYes;
    public AudioSetting SfxOliviaHiccups;
    public AudioSetting SfxOliviaInk;

    private OliviaHiccupsController character;
    private FrankInkedController[] franks;
    private ParticleSystem[] inks;
    private tk2dUIItem characterButton;
    private MoveTargetS01R01 moveCharacter;
    /// <summary>
    /// Time of the next automatic hiccup; MaxValue keeps Update from firing one until RoomIsReady
    /// schedules it.
    /// </summary>
    private float hiccupAt = float.MaxValue;
    /// <summary>
    /// Flipped on every hiccup so the sides alternate; starting at true makes the first hiccup call
    /// HiccupsRight.
    /// </summary>
    private bool right = true;

    protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);
        character = GetElement<OliviaHiccupsController>("*/OliviaGRP");
        moveCharacter = GetElement<MoveTargetS01R01>("*/OliviaGRP");

        characterButton = GetElement<tk2dUIItem>("*/OliviaGRP");

        var frankParent = GetElement<Transform>("*/Franks");
        franks = frankParent.GetComponentsInChildren<FrankInkedController>();
        franks.ForEach(x =>
            {
                // The integer Range gives 0 to 5, picking one of six cells in a 3 by 2 grid: i % 3
                // is the column and i / 3 the row, so i = 4 gives offset (0.3333, -0.3333).
                var i = UnityEngine.Random.Range(0, 6);
                x.SetUvOffset(new Vector2(0.3333f * (i% 3), -0.3333f * (i/3)));
                x.gameObject.GetOrAddComponent<tk2dUIItem>();
                x.gameObject.GetOrAddComponent<MoveS01R01>();
            });

        var inkParent = GetElement<Transform>("*/InkParticlesGRP");
        inks = inkParent.GetComponentsInChildren<ParticleSystem>();

        this.GetOrAddComponent<ResourceDependency>().Set(new[] {
            EffectDatabase.Effects_Particles_BubblesLarge,
            AudioDatabase.Sfx_Bubbles_Bubbles });
    }

    public override void EnterRoom()
    {
        ResumeRoom();

        // The hover controller sits on the Franks' parent; hovering a Frank runs the same handler
        // a click would.
        var swipeHover = franks[0].transform.parent.GetComponent<SwipeHoverController>();
        swipeHover.SetViewManager(session.viewManager);
        swipeHover.onHover += HandleOnClickAFrank;

        foreach(var f in franks)
        {
            f.SetFrankCleanStep(true, false);
            var moveF = f.gameObject.GetComponent<MoveS01R01>();
            // Franks start hidden below the scene and only come back in RoomIsReady.
            moveF.DisappearBelowScene(false);
        }

        moveCharacter.SnapToAbove();
    }
    public override void RoomIsReady()
    {
        foreach (var f in franks)
        {
            f.StartCharacter();
            var moveF = f.gameObject.GetComponent<MoveS01R01>();
            // Each Frank gets its own random 1 to 1.5 second delay, so they do not all arrive
            // together.
            moveF.ToStartFromDisappearWithDelay(UnityEngine.Random.Range(1, 1.5f));
        }

        moveCharacter.ToStart(1f);
        character.StartCharacter();
        characterButton.OnClick += HandleOnClick;
        // The first automatic hiccup comes 3 to 4 seconds after the room is ready.
        hiccupAt = Time.time + UnityEngine.Random.Range(3f, 4f);
    }

    void HandleOnClickAFrank(tk2dUIItem obj)
    {
        var f = obj.GetComponent<FrankInkedController>();
        // Input is ignored while the Frank is still playing an animation.
        if (f.IsPlaying)
        {
            return;
        }

        // A clean Frank only nods and plays the yes sound; cleaning happens only for sad ones.
        if (!f.isSad)
        {
            if (SfxFrankYes != null)
                SfxFrankYes.Play(0, 1);

            f.Tap();
            return;
        }

        f.SetFrankCleanStep(true, true);

        BaseRoom.Current.PlayParticle(EffectDatabase.Effects_Particles_BubblesLarge, 
            f.transform.position + new Vector3(0, 0, -1));

        BaseRoom.Play(AudioDatabase.Sfx_Bubbles_Bubbles, 0, 1);

        if (SfxFrankYes != null)
            SfxFrankYes.Play(0, 1);

        if (!isCompleted)
        {
            // FindIndex returns -1 when no Frank is still sad, and that is the completion
            // condition.
            var i = Array.FindIndex(franks, x => x.isSad);

            if (i == -1)
            {
                CompleteObjectives();
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        // The timer runs the same path as tapping Olivia, which also reschedules it.
        if (hiccupAt < Time.time)
        {
            HandleOnClick();
        }
    }

    void HandleOnClick()
    {
        // Any hiccup, tapped or timed, pushes the next automatic one 10 to 14 seconds out.
        hiccupAt = Time.time + UnityEngine.Random.Range(10f, 14f);
        right = !right;

        if (right)
        {
            character.HiccupsLeft();
        }
        else
        {
            character.HiccupsRight();
        }

        inks.ForEach(x =>
        {
            x.Play();
        });

        if (SfxOliviaHiccups != null)
            SfxOliviaHiccups.Play(0, 1);

        if (SfxOliviaInk != null)
            SfxOliviaInk.Play(0, 1);

        franks.ForEach(x =>
        {
            // Delay is 0.5 s plus the distance from a point 4 units below Olivia, divided by 8; a
            // Frank 8 units from that point gets dirty after 1.5 s, so the ink seems to travel
            // outward.
            x.SetFrankDirtyDelayed(0.5f + (character.transform.position + new Vector3(0, -4, 0) - x.transform.position).magnitude / 8f);
        }); 
    }

    public override void LeaveRoom()
    {
        PauseRoom();
        character.StopCharacter();

        franks.ForEach(x =>
        {
            x.StopCharacter();
            franks[0].transform.parent.GetComponent<SwipeHoverController>().onHover -= HandleOnClickAFrank;
        });

        characterButton.OnClick -= HandleOnClick;
    }
}
