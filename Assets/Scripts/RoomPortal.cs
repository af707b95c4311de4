/*
 * Sits in a room scene and, when no ApplicationRunner exists, routes startup through BootScene.
 * DIRECT records this scene's room in the static roomInfo, NORMAL clears it, and both load
 * BootScene. NONE only clears it. In every case the portal then destroys its own object.
 */
using UnityEngine;

public class RoomPortal : MonoBehaviour
{
    public enum Behaviour
    {
        NORMAL, DIRECT, NONE,
    }

    public static RoomInfo roomInfo = null;

    public Behaviour behaviour = Behaviour.NORMAL;

    /// <summary>
    /// Searches the scene again on every access.
    /// </summary>
    ApplicationRunner runner
    {
        get
        {
            return FindObjectOfType(typeof(ApplicationRunner)) as ApplicationRunner;
        }
    }

    private void Start()
    {
        if (runner == null)
        {
            switch (behaviour)
            {
                case Behaviour.NONE:
                    roomInfo = null;
                    break;
                case Behaviour.DIRECT:
                    roomInfo = new RoomInfo();
                    roomInfo.Create(Application.loadedLevelName);
                    Application.LoadLevel("BootScene");
                    break;
                case Behaviour.NORMAL:
                    roomInfo = null;
                    Application.LoadLevel("BootScene");
                    break;
            }
        }

        Dispose();
    }

    void Dispose()
    {
        Destroy(gameObject);
    }
}
