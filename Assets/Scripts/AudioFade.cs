using System;
using UnityEngine;

/// <summary>
/// Fades the effects channel's sources to a volume; a fade to silence stops them at its end. A
/// fade cut short because its object goes lands at once.
/// </summary>
public class AudioFade : MonoBehaviour
{
    private AudioSource[] _sources = new AudioSource[0];
    private float[] _from;
    private float _to;
    private float _duration;
    private float _elapsed;

    public void FadeTo(float pVolume, float pDuration)
    {
        _sources = Hello.Audio.Effects.Sources;
        _from = Array.ConvertAll(_sources, pSource => pSource.volume);
        _to = pVolume;
        _duration = pDuration;
        _elapsed = 0f;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        Apply(Mathf.Clamp01(_elapsed / _duration));
    }

    private void OnDestroy()
    {
        Apply(1f);
    }

    private void Apply(float pProgress)
    {
        for (int i = 0; i < _sources.Length; i++)
        {
            if (_sources[i] != null)
            {
                _sources[i].volume = Mathf.Lerp(_from[i], _to, pProgress);
                if (pProgress >= 1f && _to <= 0f)
                {
                    _sources[i].Stop();
                }
            }
        }
    }
}
