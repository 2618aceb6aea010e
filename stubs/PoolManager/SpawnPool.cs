// Stand-in for PathologicalGames' PoolManager (SpawnPool, SpawnPoolsDict): reuses despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<Transform, GameObject> spawned = new Dictionary<Transform, GameObject>();
        readonly Dictionary<GameObject, Stack<Transform>> despawned = new Dictionary<GameObject, Stack<Transform>>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name.Replace("Pool", "").Replace("(Clone)", "");
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(GameObject prefab, Transform parent)
        {
            Transform inst = null;
            if (despawned.TryGetValue(prefab, out var stack))
                while (inst == null && stack.Count > 0) inst = stack.Pop();
            if (inst == null)
                inst = InstanceHandler.InstantiatePrefab(prefab, Vector3.zero, Quaternion.identity).transform;
            spawned[inst] = prefab;
            inst.SetParent(parent, false);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            // Here an instance not spawned by this pool is silently ignored; PoolManager logs an
            // error.
            if (!spawned.Remove(instance, out var prefab)) return;
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            if (!despawned.TryGetValue(prefab, out var stack)) despawned[prefab] = stack = new Stack<Transform>();
            stack.Push(instance);
        }
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        /// <summary>
        /// A same-named pool replaces the old one here; PoolManager logs an error and keeps it.
        /// </summary>
        internal void Add(SpawnPool pool) { this[pool.poolName] = pool; }

        internal void Remove(SpawnPool pool)
        {
            if (TryGetValue(pool.poolName, out var p) && p == pool) Remove(pool.poolName);
        }
    }
}
