// Stand-in for the Unity player's scenes: engine scenes are not written, so this builder is the
// only scene data. BootScene holds the ApplicationRunner; Room-SxxRyy holds the room (RoomEmpty
// where no class of that name exists), with blank placeholders in the asset fields that the scene
// would have assigned, and a RoomPortal set to DIRECT.
using System;
using System.Reflection;
using UnityEngine;

public static class PlayerScenes
{
    public static void Build(string pScene)
    {
        if (pScene == "BootScene")
        {
            new GameObject("ApplicationRunner").AddComponent<ApplicationRunner>();
        }
        else if (pScene.StartsWith("Room-"))
        {
            var type = Type.GetType("Room" + pScene.Substring("Room-".Length) + ", Game") ?? typeof(RoomEmpty);
            var room = new GameObject(pScene).AddComponent(type);
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(room) == null)
                {
                    field.SetValue(room, Placeholder(field, room.transform));
                }
            }
            new GameObject("RoomPortal").AddComponent<RoomPortal>().behaviour = RoomPortal.Behaviour.DIRECT;
        }
    }

    private static object Placeholder(FieldInfo pField, Transform pRoom)
    {
        if (pField.FieldType == typeof(AudioSetting))
        {
            var sound = ScriptableObject.CreateInstance<AudioSetting>();
            sound.name = pField.Name;
            sound.clips = new[] { new AudioClip { name = "blank" } };
            return sound;
        }
        if (pField.FieldType == typeof(Shader))
        {
            return new Shader { name = pField.Name };
        }
        if (pField.FieldType == typeof(Camera))
        {
            var camera = new GameObject(pField.Name).AddComponent<Camera>();
            camera.transform.parent = pRoom;
            return camera;
        }
        return null;
    }
}
