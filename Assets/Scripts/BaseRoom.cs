/*
 * Base for every room: it holds the room's audio, its pooled particle effects and two
 * ChainReaction sequences, and Update drives them only while the room is not paused.
 * OnValidateComponent must run first, because it sets Current and the GenericLoader that the
 * static Play helpers read. Load then fetches the resources and builds the effect pool.
 * PrepareReadyRoom either marks the room ready at once, if the rooms database says it has run
 * before, or first waits for a volume fade and for the dialogue view to start hiding. Being ready
 * arms a fallback that completes the objectives after timeLimitFallback seconds of objective time.
 */
using System;
using System.Collections.Generic;
using RenvaTra.ChainReaction;
using UnityEngine;
using Channel = Hello.Audio.Channel;

[RequireComponent(typeof(ValidatorComponent))]
public abstract class BaseRoom : ValidatableMonoBehaviour
{
    /// <summary>
    /// Set only by CompleteObjectives. The fallback in SetRoomAsReady and the subclasses read it so
    /// that completion is not triggered twice.
    /// </summary>
    protected bool isCompleted = false;

    /// <summary>
    /// The room that last ran OnValidateComponent. The static Play helpers look sounds up in its
    /// Loader, not in the calling room's.
    /// </summary>
    public static BaseRoom Current;

    public AudioSetting Music;
    public bool isResyncingMusic;
    /// <summary>
    /// While true, objective time stops advancing, but both chains still get their Update calls.
    /// </summary>
    public bool isReading = false;

    /// <summary>
    /// Clock given to _objectiveChecker in PrepareReadyRoom. It grows only in Update, and only
    /// while the room is unpaused and not reading.
    /// </summary>
    private float objectiveCheckerTime = 0f;

    public abstract void EnterRoom();

    public abstract void LeaveRoom();

    private string objectivesCompleteSoundID = AudioDatabase.Sfx_Tools_NextRoom;
    public float timeLimitFallback = 20f;
    public float musicVolume = 1f;

    public RoomInfo info { get; set; }

    public ApplicationSession session { get; set; }

    protected bool _isStarted = false;
    /// <summary>
    /// Starts true, so Update does nothing until ResumeRoom clears it.
    /// </summary>
    protected bool _isPaused = true;
    protected ChainReaction _objectiveChecker = new ChainReaction();
    protected ChainReaction _logic = new ChainReaction();
    public Action OnObjectivesComplete;

    protected GenericLoader Loader;

    private Hello.Collections.Pool pool;

    public static AudioSource PlayOneShot(string soundId, float pVolume)
    {
        return Current.Loader.Get<AudioSetting>(soundId).Play(0f, pVolume);
    }

    public static AudioSource Play(string soundId, float delay, float pVolume)
    {
        return Current.Loader.Get<AudioSetting>(soundId).Play(delay, pVolume);
    }

    public static AudioSource Play(Channel pChannel, string soundId, float delay, float pVolume)
    {
        return Current.Loader.Get<AudioSetting>(soundId).Play(pChannel, delay, pVolume);
    }

    /// <summary>
    /// Takes an instance for the id from the pool and places it at position. It then restarts its
    /// particles and attaches a self-removing runner that returns the instance to the pool once the
    /// particles are no longer alive. The id must have been registered by Load.
    /// </summary>
    public ParticleSystem PlayParticle(string id, Vector3 position)
    {
        var pc = pool.GetPoolCollection<Transform>(id);
        var instance = pc.GetOrCreate();
        instance.position = position;
        var particles = instance.GetComponentInChildren<ParticleSystem>();
        // Stopping before playing restarts a reused pooled instance from its beginning.
        particles.Stop();
        particles.Play();
        var runner = particles.gameObject.AddComponent<ChainReactionRunner>();
        runner.RemoveWhenEmpty = true;
        var chain = runner.chain;
        chain.WaitUntil(() => !particles.IsAlive());
        chain.AddAction(() => pc.Return(instance));
        return particles;
    }

    public void LeftRoom()
    {

    }

    public virtual void AboutToLeaveRoom()
    {
    }

    public void PrepareReadyRoom()
    {
        // From here on, _objectiveChecker reads objectiveCheckerTime as its clock, so its delays
        // freeze while the room is paused or reading.
        _objectiveChecker.timeProvider = () => objectiveCheckerTime;

        if (session.roomsDatabase.CheckRoomHasRun(info.storyID, info.roomID))
        {
            SetRoomAsReady();
        }
        else
        {
            var chain = gameObject.AddComponent<ChainReactionRunner>().chain;

            // First run only: AudioListener.volume is lerped from its current value to 1 with 0.2
            // as the event's time, and the room becomes ready only once the dialogue view reaches
            // HIDING.
            chain.Add(new ChainReactionLerpEvent<float>(0.2f, AudioListener.volume, 1f, Mathf.Lerp, (pVolume) => AudioListener.volume = pVolume));
            chain.WaitUntil(() => session.viewManager.GetView<ViewRoomDialogue>().state == View.State.HIDING);
            chain.AddAction(() => SetRoomAsReady());
        }
    }

    private void SetRoomAsReady()
    {
        // With the default timeLimitFallback of 20, objectives complete after 20 seconds of
        // objective time unless a room has already completed them.
        _objectiveChecker.AddDelay(timeLimitFallback);
        _objectiveChecker.AddAction(() =>
        {
            if (!isCompleted)
            {
                CompleteObjectives();
            }
        });

        _isStarted = true;
        RoomIsReady();
    }

    public virtual void RoomIsReady()
    {
    }

    #region Loading

    protected override void OnValidateComponent(Hello.Validation.ValidationResultHandler pResultHandler)
    {
        Current = this;

        // Reuses an existing GenericLoader on the object or adds one.
        Loader = gameObject.GetOrAddComponent<GenericLoader>();
    }

    public void Load()
    {
        if (Loader != null)
        {
            // Queued so the sound is loaded when CompleteObjectives plays it.
            Loader.Append(objectivesCompleteSoundID);
            Loader.Load();
            pool = new Hello.Collections.Pool();
            // The HashSet removes duplicate ids, so each effect is registered with the pool once.
            // Only resources that resolve to an EffectAttribute with a prefab are pooled.
            var hs = new HashSet<string>(Loader.resourcesToLoad);
            foreach (var str in hs)
            {
                var effect = Loader.Get<EffectAttribute>(str);
                if (effect != null && effect.Prefab != null && str != null)
                {
                    pool.AddPrefab(effect.Prefab, str, EffectSetup, EffectCleanup, EffectCreate, 1);
                }
            }
        }
    }

    private Transform EffectCreate(Transform arg)
    {
        // Pooled copies are parented under the room object.
        var o = (Transform)Instantiate(arg);
        o.transform.parent = gameObject.transform;
        return o;
    }

    private void EffectCleanup(Transform obj)
    {
        obj.gameObject.SetActive(false);
    }

    private void EffectSetup(Transform obj, Hello.Collections.PoolCollection<Transform> pool)
    {
        obj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Also true when there is no loader at all.
    /// </summary>
    public bool isLoaded
    {
        get
        {
            if (Loader != null && !Loader.isLoaded)
            {
                return false;
            }

            return true;
        }
    }

    #endregion

    public void PauseRoom()
    {
        _isPaused = true;
    }

    public void ResumeRoom()
    {
        _isPaused = false;

        // Numbers are not padded: story 1, room 2 gives "Room 1-2".
        name = "Room " + info.storyID.ToString() + "-" + info.roomID.ToString();

        // With no Music set, the crossfade is given no clip. isResyncingMusic is passed only in
        // the other branch.
        if (Music == null)
        {
            var audio = Hello.Audio.Music.Crossfade(null, 1f, musicVolume);
            audio.loop = true;
        }
        else
        {
            var audio = Hello.Audio.Music.Crossfade(Music.GetRandomClip(), 1f, musicVolume, isResyncingMusic);
            audio.loop = true;
        }
    }

    protected virtual void CompleteObjectives()
    {
        // Set before the callback runs, so handlers already see the room as completed.
        isCompleted = true;

        if (OnObjectivesComplete != null)
        {
            OnObjectivesComplete();
        }

        Play(objectivesCompleteSoundID, 0f, 1f);
    }

    protected virtual void Update()
    {
        if (!_isPaused)
        {
            if (!isReading)
            {
                // Only the objective clock pauses while reading; _logic is not tied to
                // objectiveCheckerTime here.
                objectiveCheckerTime += Time.deltaTime;
            }

            _objectiveChecker.Update();
            _logic.Update();
        }
    }
}
