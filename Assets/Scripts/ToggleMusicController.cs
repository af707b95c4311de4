using System;
using UnityEngine;

/// <summary>
/// A creature with its own looping track: the track plays silently from the start, and a click on
/// its button makes it audible or silent again (the "Playing" bool).
/// </summary>
public class ToggleMusicController : BaseCharacterController
{
    public AudioSource audioSource;
    public SimpleButton button;
    public Action<bool> OnPlayOrStop;
    public bool isPlaying;

    private float _volume;

    /// <summary>
    /// Restarts the track silently, so the tracks of creatures started together stay in step.
    /// </summary>
    public override void StartCharacter()
    {
        base.StartCharacter();
        _volume = audioSource.volume;
        audioSource.volume = 0f;
        audioSource.Play();
        button.onClick = pButton => SetPlaying(!isPlaying);
    }

    public override void StopCharacter()
    {
        base.StopCharacter();
        SetPlaying(false);
        audioSource.Stop();
    }

    private void SetPlaying(bool pPlaying)
    {
        if (isPlaying == pPlaying)
        {
            return;
        }
        isPlaying = pPlaying;
        audioSource.volume = pPlaying ? _volume : 0f;
        character.SetBool("Playing", pPlaying);
        if (OnPlayOrStop != null)
        {
            OnPlayOrStop(pPlaying);
        }
    }
}
