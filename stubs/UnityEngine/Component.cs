// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour (with coroutines) and Transform.
// Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool IsGone
        {
            get { return isDestroyed || gameObject == null || gameObject.isDestroyed; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> frames = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal int lastFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this };
            coroutine.frames.Push(routine);
            // Starts even on an inactive GameObject, unlike Unity, which refuses and logs an
            // error.
            if (Engine.StepCoroutine(coroutine))
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's world position plus localPosition, with no rotation
            // and no parent scale applied, unlike Unity, which maps localPosition through the
            // parent's rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                var scale = _parent == null ? Vector3.one : _parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public void SetParent(Transform pParent)
        {
            var worldPosition = position;
            bool was = gameObject.activeInHierarchy;
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = pParent;
            if (_parent != null)
            {
                _parent.children.Add(this);
            }
            // Only world position survives reparenting; localScale is left as it was, so world
            // scale changes, whereas Unity's SetParent also keeps world rotation and scale.
            position = worldPosition;
            if (was != gameObject.activeInHierarchy)
            {
                Engine.ActivationChanged(gameObject, !was);
            }
        }

        public Transform Find(string name)
        {
            Transform current = this;
            foreach (var part in name.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part && !c.IsGone);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
