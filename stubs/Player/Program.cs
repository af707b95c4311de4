// Stand-in for the Unity player: loads BootScene (or the scene named on the command line) and runs
// frames at a fixed step in real time, printing the log, for the seconds given (else until stopped).
// It has no input device.
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float STEP = 1f / 30f;

    public static void Main(string[] pArgs)
    {
        string scene = "BootScene";
        float seconds = float.PositiveInfinity;
        foreach (var arg in pArgs)
        {
            float value;
            if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                seconds = value;
            }
            else
            {
                scene = arg;
            }
        }

        EngineHost.SceneBuilder = PlayerScenes.Build;
        Application.LoadLevel(scene);

        var clock = Stopwatch.StartNew();
        for (float time = 0f; time < seconds; time += STEP)
        {
            EngineHost.Step(STEP);
            int wait = (int)(time * 1000f - clock.ElapsedMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }
}
