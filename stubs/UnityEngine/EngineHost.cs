// NOT a Unity API: the one host API of the stand-in engine, used by stubs/Player and the tests to
// advance frames, give pointer and touches, build scenes and read the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly Dictionary<string, string> urlRedirects = new Dictionary<string, string>();

        /// <summary>Builds the named scene's objects; Application.LoadLevel calls it.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Every line the engine logs, with its kind ("Log", "Warning", "Error").</summary>
        public static event Action<string, string> LogReceived;

        /// <summary>Advance one frame of pDeltaTime seconds.</summary>
        public static void Step(float pDeltaTime)
        {
            Engine.Step(pDeltaTime);
        }

        /// <summary>Advance frames of pDeltaTime seconds until pSeconds have passed.</summary>
        public static void Run(float pSeconds, float pDeltaTime = 1f / 30f)
        {
            for (float t = 0f; t < pSeconds - pDeltaTime / 2f; t += pDeltaTime)
            {
                Engine.Step(pDeltaTime);
            }
        }

        /// <summary>Pointer (mouse button 0) position in screen units and state for the next frame.</summary>
        public static void SetPointer(Vector3 pScreenPosition, bool pPressed)
        {
            Input.pendingMousePosition = pScreenPosition;
            Input.pendingMouseDown = pPressed;
        }

        /// <summary>The touches that the next frames report, until set again.</summary>
        public static void SetTouches(params Touch[] pTouches)
        {
            Input.pendingTouches = pTouches;
        }

        /// <summary>Fetch pUrlPrefix from pTarget instead, as a hosts file would (WWW).</summary>
        public static void RedirectUrl(string pUrlPrefix, string pTarget)
        {
            urlRedirects[pUrlPrefix] = pTarget;
        }

        /// <summary>Destroy every scene object and restart the clock and input.</summary>
        public static void Reset()
        {
            Engine.Reset();
        }

        internal static void Print(string pKind, string pMessage)
        {
            Console.WriteLine(pKind == "Log" ? pMessage : pKind + ": " + pMessage);
            LogReceived?.Invoke(pKind, pMessage);
        }
    }
}
