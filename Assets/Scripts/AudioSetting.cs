using UnityEngine;

/// <summary>
/// A sound: one or more clips, one of them played at random on an audio channel.
/// </summary>
public class AudioSetting : GameAttribute
{
    public AudioClip[] clips = new AudioClip[0];
    public float volume = 1f;

    public AudioSource Play(float pDelay, float pVolume)
    {
        return Play(Hello.Audio.Effects, pDelay, pVolume);
    }

    public AudioSource Play(Hello.Audio.Channel pChannel, float pDelay, float pVolume)
    {
        return pChannel.Play(GetRandomClip(), pDelay, pVolume * volume);
    }

    public AudioClip GetRandomClip()
    {
        return clips.Length == 0 ? null : clips[Random.Range(0, clips.Length)];
    }
}
