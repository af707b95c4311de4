// Stand-in for UnityEngine.GameObject: components, activation and the look-ups the game calls.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        private bool _activeSelf = true;
        private readonly Transform _transform;

        /// <summary>
        /// tag is a plain field that takes any string, unlike Unity, whose tag setter throws for a
        /// tag the project has not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset > 0;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.ActivationChanged(this, !was);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsGone);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> found) where T : Component
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(gameObject.components.OfType<T>().Where(c => !c.IsGone));
            foreach (var child in gameObject.transform.children.ToArray())
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.requiredComponent) == null)
                {
                    AddComponent(require.requiredComponent);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.TryWake(component);
            return component;
        }
    }
}
