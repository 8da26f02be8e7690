// Stands in for PoolManager (PathologicalGames): named pools that register themselves when they
// wake, and reuse the despawned instances of their prefabs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            EngineHost.Resetting += Pools.Clear;
        }
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get { return pools[key]; }
            set { pools[key] = value; }
        }

        internal void Remove(string key, SpawnPool pool)
        {
            if (pools.TryGetValue(key, out SpawnPool p) && ReferenceEquals(p, pool)) pools.Remove(key);
        }

        internal void Clear() { pools.Clear(); }
    }

    public class SpawnPool : MonoBehaviour
    {
        // Registered under this name; empty means the GameObject's name.
        public string poolName = "";
        // The prefabs this pool spawns by name; Spawn(prefab, ...) adds the ones it is given.
        public List<Transform> prefabs = new List<Transform>();

        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(poolName, this);
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, Vector3.zero, Quaternion.identity);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform prefab = prefabs.Find(p => p != null && p.name == prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                return null;
            }
            return Spawn(prefab, pos, rot);
        }

        // Reuses a despawned instance of the prefab, or makes one under the pool, and activates it.
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            if (!prefabs.Contains(prefab)) prefabs.Add(prefab);
            despawned.RemoveAll(t => t == null);
            Transform inst = despawned.Find(t => prefabOf[t] == prefab);
            if (inst != null)
            {
                despawned.Remove(inst);
                inst.SetParent(transform);
                inst.position = pos;
                inst.rotation = rot;
            }
            else
            {
                inst = Instantiate(prefab, pos, rot, transform);
                prefabOf[inst] = prefab;
            }
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        // Deactivates an instance this pool spawned, keeping it for reuse.
        public void Despawn(Transform instance)
        {
            if (instance == null || !spawned.Remove(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnLater(instance, seconds, null));
        }

        // After the delay, moves the instance under parent and despawns it.
        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            StartCoroutine(DespawnLater(instance, seconds, parent));
        }

        IEnumerator DespawnLater(Transform instance, float seconds, Transform parent)
        {
            yield return new WaitForSeconds(seconds);
            if (instance == null || !spawned.Contains(instance)) yield break;
            if (parent != null) instance.SetParent(parent);
            Despawn(instance);
        }
    }
}
