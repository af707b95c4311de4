// Stand-in for the CalmefenSequences plug-in: an authored sequence of `duration` seconds (no
// targets to pose) that calls Play's callback once it has run. Not its code.
using System;
using UnityEngine;

namespace CalmefenSequences
{
    public class CalmefenSequencePlayer : MonoBehaviour
    {
        private Action onComplete;
        private float elapsed;

        public float duration = 0.5f;
        public bool isPlaying;
        /// <summary>Where the sequence stands, 0 (first frame) to 1 (last frame).</summary>
        public float position;

        public void Play(Action pOnComplete = null)
        {
            onComplete = pOnComplete;
            elapsed = 0f;
            position = 0f;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            onComplete = null;
        }

        public void SampleStart()
        {
            position = 0f;
        }

        public void SampleEnd()
        {
            position = 1f;
        }

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            elapsed += Time.deltaTime;
            position = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            if (position >= 1f)
            {
                var callback = onComplete;
                Stop();
                callback?.Invoke();
            }
        }
    }
}
