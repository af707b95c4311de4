// Stand-in for the Unity player's scenes: engine scenes are not written, so this builder is the
// only scene data. BootScene holds the ApplicationRunner; a room scene holds its room and a portal.
using System;
using UnityEngine;

public static class PlayerScenes
{
    public static void Build(string pScene)
    {
        if (pScene == "BootScene")
        {
            new GameObject("ApplicationRunner").AddComponent<ApplicationRunner>();
        }
    }
}
