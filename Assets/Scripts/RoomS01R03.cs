/*
 * A jam-session room in which five creatures each loop their own track, and the drums and tune
 * particles follow what is playing. OnValidateComponent resolves the creatures, buttons, move
 * targets, drums and particles by path and registers the tracks. EnterRoom starts every track and
 * character, and RoomIsReady slides the creatures in. Update runs the base objective clock first,
 * then switches both particle systems on or off. EnterRoom queues no goal on _objectiveChecker, so
 * the room completes through the base time-limit fallback.
 */
using UnityEngine;

public class RoomS01R03 : BaseRoom {

    #region Private Variables
    private ToggleMusicController[] _creatures;

    private SimpleButton[] _buttons;

    private MoveTargetS01R01[] _moveTargets;

    private Animator[] _drums;

    private ParticleSystem leftTuneParticles;
    private ParticleSystem rightTuneParticles;

    /// <summary>
    /// These tracks are matched to _creatures by index and must keep the same order.
    /// </summary>
    private string[] characterTracks = new string[]
        {
            AudioDatabase.Sfx_Jamming_Jam_Olivia,
            AudioDatabase.Sfx_Jamming_Jam_Frank,
            AudioDatabase.Sfx_Jamming_Jam_Jen,
            AudioDatabase.Sfx_Jamming_Jam_Tina,
            AudioDatabase.Sfx_Jamming_Jam_Wally,
        };
    #endregion

    #region Event Handlers
    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        base.OnValidateComponent(pResultHandler);

        var olivia = this.GetElement<ToggleMusicController>("*/Creatures/OliviaGRP");
        this._creatures = new ToggleMusicController[]
        {
            olivia,
            this.GetElement<ToggleMusicController>("*/Creatures/FrankGRP"),
            this.GetElement<ToggleMusicController>("*/Creatures/JenGRP"),
            this.GetElement<ToggleMusicController>("*/Creatures/TinaGRP"),
            this.GetElement<ToggleMusicController>("*/Creatures/WallyGRP"),
        };

        // These are read from the same GRP objects as _creatures, index for index, so all three
        // arrays must keep the same order.
        this._buttons = new SimpleButton[5];
        this._buttons[0] = this.GetElement<SimpleButton>("Creatures/OliviaGRP");
        this._buttons[1] = this.GetElement<SimpleButton>("Creatures/FrankGRP");
        this._buttons[2] = this.GetElement<SimpleButton>("Creatures/JenGRP");
        this._buttons[3] = this.GetElement<SimpleButton>("Creatures/TinaGRP");
        this._buttons[4] = this.GetElement<SimpleButton>("Creatures/WallyGRP");

        this._moveTargets = new MoveTargetS01R01[5];
        this._moveTargets[0] = this.GetElement<MoveTargetS01R01>("Creatures/OliviaGRP");
        this._moveTargets[1] = this.GetElement<MoveTargetS01R01>("Creatures/FrankGRP");
        this._moveTargets[2] = this.GetElement<MoveTargetS01R01>("Creatures/JenGRP");
        this._moveTargets[3] = this.GetElement<MoveTargetS01R01>("Creatures/TinaGRP");
        this._moveTargets[4] = this.GetElement<MoveTargetS01R01>("Creatures/WallyGRP");

        // Index 0 is the left drum and index 1 the right. OnPlayOrStop always triggers both.
        this._drums = new Animator[2];
        this._drums[0] = this.GetElement<Animator>("*/LeftFrontDrum");
        this._drums[1] = this.GetElement<Animator>("*/RightFrontDrum");

        this.leftTuneParticles = GetElement<ParticleSystem>("*/LeftTuneParticlesGRP/TuneParticles/TunesParticles");
        this.rightTuneParticles = GetElement<ParticleSystem>("*/RightTuneParticlesGRP/TuneParticles/TunesParticles");

        // Only the first creature drives the drums.
        olivia.OnPlayOrStop = OnPlayOrStop;

        var deps = this.gameObject.GetOrAddComponent<ResourceDependency>();
        if (deps != null)
        {
            // Registers the tracks as dependencies, presumably so Loader.Get can return them in
            // EnterRoom.
            deps.Set(characterTracks);
        }
    }

    public void PlayDrum()
    {

    }

    /// <summary>
    /// Both animators get the same trigger, so each Animator controller needs a "StartDrumming" and
    /// a "StopDrumming" trigger.
    /// </summary>
    void OnPlayOrStop(bool playing)
    {
        if (playing)
        {
            this._drums[0].SetTrigger("StartDrumming");
            this._drums[1].SetTrigger("StartDrumming");
        }
        else
        {
            this._drums[0].SetTrigger("StopDrumming");
            this._drums[1].SetTrigger("StopDrumming");
        }
    }

    /// <summary>
    /// The loop runs over _creatures.Length, and characterTracks, _buttons and _moveTargets are
    /// read at the same index, so all four need at least five entries.
    /// </summary>
    public override void EnterRoom()
    {
        for (int i = 0; i < _creatures.Length; ++i)
        {
            // All tracks start at once and loop, so they stay in step. Each creature gets its own
            // source.
            var res = Loader.Get<AudioSetting>(characterTracks[i]);
            var audio = res.Play(Hello.Audio.Effects, 0f, 1f);
            audio.loop = true;
            _creatures[i].audioSource = audio;
            _creatures[i].button = _buttons[i];
            // The creature is snapped here because RoomIsReady runs later: at once on a repeat
            // visit, but after the room dialogue starts hiding on a first one.
            _moveTargets[i].SnapToAbove();
            _creatures[i].StartCharacter();
        }

        this.ResumeRoom();
    }

    /// <summary>
    /// Called from the base class SetRoomAsReady, after the time-limit fallback has been queued and
    /// _isStarted set.
    /// </summary>
    public override void RoomIsReady()
    {
        for (int i = 0; i < _creatures.Length; ++i)
        {
            // Each creature slides in after a random 1 to 2 second delay.
            _moveTargets[i].ToStart(Random.Range(1f, 2f));
        }
    }

    public override void LeaveRoom()
    {
        // Pausing stops the base Update from advancing the objective clock and the chains.
        this.PauseRoom();
        for (int i = 0; i < _creatures.Length; ++i)
        {
            _creatures[i].StopCharacter();
        }
    }

    protected override void Update()
    {
        base.Update();

        // Particles stay untouched until SetRoomAsReady has run.
        if (!this._isStarted) return;
        
        // One playing creature is enough, so the scan stops at the first one found.
        var isPlaying = false;
        foreach (var creature in _creatures)
        {
            if (creature.isPlaying)
            {
                isPlaying = true;
                break;
            }
        }

        // Only the left system is checked; both sides are always started and stopped together.
        if (isPlaying && !leftTuneParticles.isPlaying)
        {
            leftTuneParticles.Play();
            rightTuneParticles.Play();
        }

        // Each branch acts only on a change, so particles that are already playing are not
        // restarted every frame.
        if (!isPlaying && leftTuneParticles.isPlaying)
        {
            leftTuneParticles.Stop();
            rightTuneParticles.Stop();
        }
    }
    #endregion
}
