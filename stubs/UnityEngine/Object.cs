// Stand-in for UnityEngine.Object and ScriptableObject: names, Instantiate, Destroy, look-ups, and
// the engine's "destroyed equals null" comparison. Not Unity's code.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string _name = string.Empty;
        internal bool isDestroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal virtual bool IsGone
        {
            get { return isDestroyed; }
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
            {
                gameObject.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.FindObjectOfType(type);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)Engine.FindObjectOfType(typeof(T));
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsGone;
            bool bNull = ReferenceEquals(b, null) || b.IsGone;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsGone;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This needs a public parameterless constructor and simply calls new, unlike Unity, whose
        /// CreateInstance has no new() constraint.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
