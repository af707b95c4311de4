// Stand-in for the RenvaTra.ChainReaction plug-in: a queue of steps (lerp events, delays, actions,
// waits) run in order by Update, and a MonoBehaviour that updates one every frame. Not its code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenvaTra.ChainReaction
{
    public class ChainReaction
    {
        private readonly List<ChainReactionEvent> steps = new List<ChainReactionEvent>();
        private int clears;

        public Func<float> timeProvider = () => Time.time;

        public bool IsEmpty
        {
            get { return steps.Count == 0; }
        }

        /// <summary>Runs steps until one has to wait; a Clear from inside a step ends this Update.</summary>
        public void Update()
        {
            while (steps.Count > 0)
            {
                var step = steps[0];
                int clearsBefore = clears;
                bool done = step.Step(timeProvider());
                if (clears != clearsBefore)
                {
                    return;
                }
                if (!done)
                {
                    return;
                }
                steps.RemoveAt(0);
            }
        }

        public void Clear()
        {
            steps.Clear();
            clears++;
        }

        public void Add(ChainReactionEvent pEvent)
        {
            steps.Add(pEvent);
        }

        public void AddDelay(float pSeconds)
        {
            steps.Add(new DelayEvent(pSeconds));
        }

        public void AddAction(Action pAction)
        {
            steps.Add(new ActionEvent(pAction));
        }

        public void WaitUntil(Func<bool> pCondition)
        {
            steps.Add(new WaitEvent(pCondition));
        }

        private class DelayEvent : ChainReactionEvent
        {
            private readonly float seconds;
            private float start = float.NaN;

            public DelayEvent(float pSeconds)
            {
                seconds = pSeconds;
            }

            internal override bool Step(float pNow)
            {
                if (float.IsNaN(start))
                {
                    start = pNow;
                }
                return pNow - start >= seconds;
            }
        }

        private class ActionEvent : ChainReactionEvent
        {
            private readonly Action action;

            public ActionEvent(Action pAction)
            {
                action = pAction;
            }

            internal override bool Step(float pNow)
            {
                action();
                return true;
            }
        }

        private class WaitEvent : ChainReactionEvent
        {
            private readonly Func<bool> condition;

            public WaitEvent(Func<bool> pCondition)
            {
                condition = pCondition;
            }

            internal override bool Step(float pNow)
            {
                return condition();
            }
        }
    }

    public abstract class ChainReactionEvent
    {
        /// <summary>Advance to pNow; true once the step is done.</summary>
        internal abstract bool Step(float pNow);
    }

    /// <summary>Each step sets setter(lerp(from, to, easing(elapsed / duration))) until the duration has run.</summary>
    public class ChainReactionLerpEvent<T> : ChainReactionEvent
    {
        private readonly T from;
        private readonly T to;
        private readonly float duration;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<float, float> easing;
        private readonly Action<T> setter;
        private float start = float.NaN;

        public ChainReactionLerpEvent(T pFrom, T pTo, float pDuration, Func<T, T, float, T> pLerp, Action<T> pSetter)
            : this(pFrom, pTo, pDuration, pLerp, t => t, pSetter)
        {
        }

        public ChainReactionLerpEvent(T pFrom, T pTo, float pDuration, Func<T, T, float, T> pLerp, Func<float, float> pEasing, Action<T> pSetter)
        {
            from = pFrom;
            to = pTo;
            duration = pDuration;
            lerp = pLerp;
            easing = pEasing;
            setter = pSetter;
        }

        internal override bool Step(float pNow)
        {
            if (float.IsNaN(start))
            {
                start = pNow;
            }
            float t = duration <= 0f ? 1f : Math.Min(1f, (pNow - start) / duration);
            setter(lerp(from, to, easing(t)));
            return t >= 1f;
        }
    }

    public class ChainReactionRunner : MonoBehaviour
    {
        public ChainReaction chain = new ChainReaction();
        public bool RemoveWhenEmpty;

        private void Update()
        {
            chain.Update();
            if (RemoveWhenEmpty && chain.IsEmpty)
            {
                Destroy(this);
            }
        }
    }
}
