// Stand-in for the studio framework's Hello.Collections: keyed object pools and a card deck that
// deals its items in random order and refills itself once drawn empty. Not the framework's code.
using System;
using System.Collections.Generic;

namespace Hello.Collections
{
    public class Pool
    {
        private readonly Dictionary<string, object> collections = new Dictionary<string, object>();

        /// <summary>Registers pPrefab under pId and makes pInitialCount free items at once.</summary>
        public void AddPrefab<T>(T pPrefab, string pId, Action<T, PoolCollection<T>> pSetup, Action<T> pCleanup, Func<T, T> pCreate, int pInitialCount)
        {
            var collection = new PoolCollection<T>(pPrefab, pSetup, pCleanup, pCreate);
            for (int i = 0; i < pInitialCount; i++)
            {
                collection.Return(pCreate(pPrefab));
            }
            collections[pId] = collection;
        }

        public PoolCollection<T> GetPoolCollection<T>(string pId)
        {
            return collections.TryGetValue(pId, out var collection) ? (PoolCollection<T>)collection : null;
        }

        public T GetOrCreate<T>(string pId)
        {
            return GetPoolCollection<T>(pId).GetOrCreate();
        }
    }

    public class PoolCollection<T>
    {
        private readonly Stack<T> free = new Stack<T>();
        private readonly T prefab;
        private readonly Action<T, PoolCollection<T>> setup;
        private readonly Action<T> cleanup;
        private readonly Func<T, T> create;

        public PoolCollection(T pPrefab, Action<T, PoolCollection<T>> pSetup, Action<T> pCleanup, Func<T, T> pCreate)
        {
            prefab = pPrefab;
            setup = pSetup;
            cleanup = pCleanup;
            create = pCreate;
        }

        public T GetOrCreate()
        {
            var item = free.Count > 0 ? free.Pop() : create(prefab);
            setup?.Invoke(item, this);
            return item;
        }

        public void Return(T pItem)
        {
            cleanup?.Invoke(pItem);
            free.Push(pItem);
        }
    }

    public class ListDeck<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly List<T> remaining = new List<T>();

        public ListDeck()
        {
        }

        public ListDeck(IEnumerable<T> pItems)
        {
            items.AddRange(pItems);
            remaining.AddRange(items);
        }

        public void AddToDeck(T pItem)
        {
            items.Add(pItem);
            remaining.Add(pItem);
        }

        /// <summary>A random item not drawn since the last refill; default for a deck that never had items.</summary>
        public T Draw()
        {
            if (items.Count == 0)
            {
                return default(T);
            }
            if (remaining.Count == 0)
            {
                remaining.AddRange(items);
            }
            int index = UnityEngine.Random.Range(0, remaining.Count);
            var item = remaining[index];
            remaining.RemoveAt(index);
            return item;
        }
    }
}
