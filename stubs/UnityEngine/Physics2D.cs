// Stand-in for UnityEngine.Camera, Collider2D, BoxCollider2D and Physics2D: a camera maps screen
// units to world units one to one around its own x, y (so a camera at the origin maps a point to
// itself), and point queries test enabled box colliders of active objects.
// Not Unity's code.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override bool OverlapPoint(Vector2 point)
        {
            var center = transform.position;
            var scale = transform.lossyScale;
            return System.Math.Abs(point.x - center.x - offset.x) <= System.Math.Abs(size.x * scale.x) / 2f
                && System.Math.Abs(point.y - center.y - offset.y) <= System.Math.Abs(size.y * scale.y) / 2f;
        }
    }

    public class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return OverlapPointAll(point).FirstOrDefault();
        }

        /// <summary>Nearest (lowest z) first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Engine.sceneObjects.Where(g => !g.IsGone && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.IsGone && c.OverlapPoint(point))
                .OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
