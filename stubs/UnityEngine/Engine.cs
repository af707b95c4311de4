// The stand-in engine's scene and lifecycle: Awake/OnEnable/Start/Update/OnDisable/OnDestroy by
// reflection, coroutines, end-of-frame destroys, Instantiate and scene loading through the host's
// scene builder. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<GameObject> assetObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int loading;
        internal static int buildingAsset;
        internal static event Action BeforeUpdate;

        internal static void Register(GameObject gameObject)
        {
            (gameObject.isAsset ? assetObjects : sceneObjects).Add(gameObject);
        }

        internal static object Call(Component component, string method)
        {
            var info = FindMethod(component.GetType(), method);
            if (info == null)
            {
                return null;
            }
            try
            {
                return info.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var info))
            {
                for (var t = type; info == null && t != null && t != typeof(Component); t = t.BaseType)
                {
                    info = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = info;
            }
            return info;
        }

        internal static void TryWake(Component component)
        {
            if (component.awoken || loading > 0 || component.gameObject.isAsset || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            component.awoken = true;
            Call(component, "Awake");
            if (component is Behaviour behaviour && behaviour.enabled && !component.IsGone && component.gameObject.activeInHierarchy)
            {
                Call(component, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject gameObject, bool nowActive)
        {
            foreach (var component in gameObject.components.ToList())
            {
                if (!component.awoken)
                {
                    TryWake(component);
                }
                else if (component is Behaviour behaviour && behaviour.enabled)
                {
                    Call(component, nowActive ? "OnEnable" : "OnDisable");
                    if (!nowActive)
                    {
                        coroutines.RemoveAll(c => c.owner == component);
                    }
                }
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, nowActive);
                }
            }
        }

        private static void WakeTree(GameObject gameObject)
        {
            foreach (var component in gameObject.components.ToList())
            {
                TryWake(component);
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                WakeTree(child.gameObject);
            }
        }

        internal static void WakeAll()
        {
            foreach (var gameObject in sceneObjects.ToList())
            {
                foreach (var component in gameObject.components.ToList())
                {
                    TryWake(component);
                }
            }
        }

        internal static bool StepCoroutine(Coroutine coroutine)
        {
            coroutine.lastFrame = Time.frameCount;
            while (coroutine.frames.Count > 0)
            {
                var top = coroutine.frames.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        coroutine.frames.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return false;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.frames.Push(nested);
                    continue;
                }
                // Any yielded value that is not an IEnumerator, null or a time-based yield
                // instruction alike, resumes the coroutine on the next frame; Unity holds a timed
                // wait for its full duration.
                return true;
            }
            return false;
        }

        internal static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            try
            {
                BeforeUpdate?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            var behaviours = LiveBehaviours();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                if (IsLive(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.started && IsLive(behaviour))
                {
                    // Update is the only per-frame message this stub sends; FixedUpdate and
                    // LateUpdate, which Unity calls each physics step or frame, never run here.
                    Call(behaviour, "Update");
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.lastFrame == Time.frameCount || !coroutines.Contains(coroutine))
                {
                    continue;
                }
                // A coroutine is dropped once its owner is disabled, inactive or destroyed; Unity
                // stops coroutines on deactivation or destruction but keeps them running when only
                // the script's enabled flag is cleared.
                if (!IsLive(coroutine.owner) || !StepCoroutine(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
            FlushDestroys();
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            return sceneObjects.Where(g => !g.IsGone && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.IsGone && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                pendingDestroy.Add(obj);
            }
        }

        internal static void FlushDestroys()
        {
            var destroying = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (var obj in destroying)
            {
                DestroyImmediate(obj);
            }
            sceneObjects.RemoveAll(g => g.isDestroyed);
        }

        internal static void DestroyImmediate(Object obj)
        {
            if (obj.IsGone)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList())
                {
                    DestroyImmediate(child.gameObject);
                }
                bool active = gameObject.activeInHierarchy;
                foreach (var component in gameObject.components.ToList())
                {
                    DestroyComponent(component, active);
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                gameObject.isDestroyed = true;
            }
            else if (obj is Component component && !(obj is Transform))
            {
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.components.Remove(component);
            }
            else
            {
                // A Transform lands here and is only flagged destroyed, whereas Unity refuses to
                // destroy a Transform and logs an error.
                obj.isDestroyed = true;
            }
        }

        private static void DestroyComponent(Component component, bool active)
        {
            if (component.awoken)
            {
                if (active && component is Behaviour behaviour && behaviour.enabled)
                {
                    Call(component, "OnDisable");
                }
                Call(component, "OnDestroy");
            }
            component.isDestroyed = true;
            coroutines.RemoveAll(c => c.owner == component);
        }

        internal static void LoadLevel(string name)
        {
            foreach (var root in sceneObjects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
            {
                DestroyImmediate(root);
            }
            sceneObjects.RemoveAll(g => g.isDestroyed);
            loading++;
            try
            {
                // Loading finishes inside this call, with the new objects awake on return, and any
                // name is accepted: the old scene is already gone, and a name the builder does not
                // know leaves an empty scene; Unity completes a load on the next frame and reports
                // an error for a scene missing from the build, keeping the current one.
                EngineHost.SceneBuilder?.Invoke(name);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                loading--;
            }
            Application.loadedLevelName = name;
            WakeAll();
        }

        internal static void Reset()
        {
            foreach (var root in sceneObjects.Where(g => g.transform.parent == null).ToList())
            {
                DestroyImmediate(root);
            }
            sceneObjects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Reset();
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var gameObject in sceneObjects)
            {
                if (!gameObject.IsGone && gameObject.activeInHierarchy)
                {
                    var component = gameObject.GetComponent(type);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        internal static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Only components on GameObjects are searched, scene and asset alike, so a GameObject,
            // ScriptableObject or other non-component type gives an empty array, unlike Unity,
            // which returns every loaded object of that type.
            var found = sceneObjects.Concat(assetObjects).Where(g => !g.IsGone)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.IsGone).ToList();
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array[i] = found[i];
            }
            return array;
        }

        internal static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                var source = original as GameObject ?? ((Component)original).gameObject;
                loading++;
                GameObject clone;
                try
                {
                    clone = CloneTree(source, null, map);
                    foreach (var pair in map.ToList())
                    {
                        if (pair.Key is Component component && !(component is Transform))
                        {
                            CopyFields(component, pair.Value, typeof(Component), map);
                        }
                    }
                }
                finally
                {
                    loading--;
                }
                clone.name = source.name + "(Clone)";
                WakeTree(clone);
                return map[original];
            }
            var copy = (Object)Activator.CreateInstance(original.GetType());
            CopyFields(original, copy, typeof(Object), map);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.SetActive(source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.SetParent(parent);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(c => !(c is Transform) && !c.IsGone))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Type stopAt, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != stopAt; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
                    if (serialized && !typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsInitOnly)
                    {
                        // Values that are neither Objects nor arrays of Objects are assigned by
                        // reference, so a public List or Dictionary ends up shared by original and
                        // clone; Unity gives the clone its own copy of serialized lists and
                        // classes and leaves an unserializable Dictionary at its field
                        // initializer.
                        field.SetValue(target, Remap(field.GetValue(source), map));
                    }
                }
            }
            if (source is Behaviour behaviour)
            {
                ((Behaviour)target).enabled = behaviour.enabled;
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
