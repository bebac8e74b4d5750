// Stand-in for PoolManager (PathologicalGames): named spawn pools that reuse inactive instances of their prefabs
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// The live pools, looked up by pool name.
	public class SpawnPoolsDict
	{
		readonly List<SpawnPool> pools = new List<SpawnPool>();

		/// <summary>
		/// A second pool with an existing name is kept here too, and the indexer gives whichever
		/// was added first; PoolManager refuses a duplicate name with an error.
		/// </summary>
		internal void Add(SpawnPool pool) { if (!pools.Contains(pool)) pools.Add(pool); }

		internal void Remove(SpawnPool pool) { pools.Remove(pool); }

		public SpawnPool this[string key]
		{
			get
			{
				foreach (SpawnPool p in pools)
					if (p != null && p.PoolName == key) return p;
				throw new KeyNotFoundException("A SpawnPool with the name '" + key + "' not found.");
			}
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public bool limitInstances = false;
		public int limitAmount = 100;
		public bool limitFIFO = false;
		public bool cullDespawned = false;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;
		/// Where instances hang when spawned without a parent (the pool object when null).
		public Transform parent;

		internal SpawnPool spawnPool;
		internal readonly List<Transform> _spawned = new List<Transform>();
		internal readonly List<Transform> _despawned = new List<Transform>();
		internal float nextCullTime = -1f;
		bool preloaded;

		public PrefabPool(Transform prefab) { this.prefab = prefab; }

		public List<Transform> spawned { get { return new List<Transform>(_spawned); } }

		internal int totalCount { get { return _spawned.Count + _despawned.Count; } }

		internal Transform Group { get { return parent != null ? parent : spawnPool.transform; } }

		internal Transform SpawnInstance()
		{
			Transform inst;
			_despawned.RemoveAll(t => t == null);
			_spawned.RemoveAll(t => t == null);
			if (_despawned.Count > 0)
			{
				inst = _despawned[0];
				_despawned.RemoveAt(0);
			}
			else if (limitInstances && totalCount >= limitAmount)
			{
				if (!limitFIFO || _spawned.Count == 0) return null;
				inst = _spawned[0];
				spawnPool.Despawn(inst);
				_despawned.Remove(inst);
			}
			else
			{
				inst = SpawnNew();
			}
			_spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		Transform SpawnNew()
		{
			GameObject go = Object.Instantiate(prefab.gameObject);
			go.name = prefab.name + (totalCount + 1).ToString("000");
			go.transform.parent = Group;
			return go.transform;
		}

		internal void Preload()
		{
			if (preloaded) return;
			preloaded = true;
			// All preloaded instances are made at once; PoolManager's preloadTime option, which
			// spreads them over frames, is absent.
			for (int i = totalCount; i < preloadAmount; i++)
			{
				if (limitInstances && totalCount >= limitAmount) break;
				Transform inst = SpawnNew();
				inst.gameObject.SetActive(false);
				_despawned.Add(inst);
			}
		}

		/// Destroys despawned instances above cullAbove, at most cullMaxPerPass a pass, a pass every cullDelay seconds.
		internal void Cull()
		{
			if (!cullDespawned || totalCount <= cullAbove) { nextCullTime = -1f; return; }
			if (nextCullTime < 0f) { nextCullTime = Time.time + cullDelay; return; }
			if (Time.time < nextCullTime) return;
			for (int i = 0; i < cullMaxPerPass && totalCount > cullAbove && _despawned.Count > 0; i++)
			{
				Transform t = _despawned[0];
				_despawned.RemoveAt(0);
				if (t != null) Object.Destroy(t.gameObject);
			}
			nextCullTime = Time.time + cullDelay;
		}
	}

	/// A pool of pools; it registers itself under poolName (or its object's name without "Pool").
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		internal string PoolName
		{
			get { return poolName != "" ? poolName : gameObject.name.Replace("Pool", "").Replace("(Clone)", ""); }
		}

		void Awake()
		{
			foreach (PrefabPool p in _perPrefabPoolOptions)
				if (p.prefab != null) CreatePrefabPool(p);
			PoolManager.Pools.Add(this);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }

		void Update()
		{
			foreach (PrefabPool p in prefabPools) p.Cull();
		}

		/// A prefab that already has a pool here keeps its first pool.
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (GetPrefabPool(prefabPool.prefab.gameObject) == null)
			{
				prefabPool.spawnPool = this;
				prefabPools.Add(prefabPool);
			}
			else prefabPool = GetPrefabPool(prefabPool.prefab.gameObject);
			prefabPool.Preload();
		}

		public PrefabPool GetPrefabPool(GameObject prefab)
		{
			foreach (PrefabPool p in prefabPools)
				if (p.prefab != null && p.prefab.gameObject == prefab) return p;
			return null;
		}

		public Transform Spawn(string prefabName) { return Spawn(prefabName, null); }

		/// Takes an instance of the named prefab (reusing a despawned one first), active at the world origin.
		public Transform Spawn(string prefabName, Transform parent)
		{
			PrefabPool pool = null;
			foreach (PrefabPool p in prefabPools)
				if (p.prefab != null && p.prefab.name == prefabName) { pool = p; break; }
			if (pool == null) throw new KeyNotFoundException("A Prefab with the name '" + prefabName + "' not found in pool '" + PoolName + "'.");
			Transform inst = pool.SpawnInstance();
			if (inst == null) return null;
			inst.parent = parent != null ? parent : pool.Group;
			inst.position = Vector3.zero;
			inst.rotation = Quaternion.identity;
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool p in prefabPools)
			{
				if (!p._spawned.Contains(instance)) continue;
				p._spawned.Remove(instance);
				if (instance == null) return;
				instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
				instance.gameObject.SetActive(false);
				p._despawned.Add(instance);
				return;
			}
			Debug.LogError("SpawnPool " + PoolName + ": " + (instance != null ? instance.name : "null") + " wasn't spawned from this pool.");
		}

		public void Despawn(Transform instance, Transform parent)
		{
			if (instance != null) instance.parent = parent;
			Despawn(instance);
		}

		/// Despawns after the delay, unless the instance was despawned meanwhile.
		public void Despawn(Transform instance, float seconds, Transform parent)
		{
			StartCoroutine(DoDespawnAfterSeconds(instance, seconds, parent));
		}

		IEnumerator DoDespawnAfterSeconds(Transform instance, float seconds, Transform parent)
		{
			GameObject go = instance.gameObject;
			while (seconds > 0f)
			{
				yield return null;
				if (go == null || !go.activeInHierarchy) yield break;
				seconds -= Time.deltaTime;
			}
			if (IsSpawned(instance)) Despawn(instance, parent);
		}

		bool IsSpawned(Transform instance)
		{
			foreach (PrefabPool p in prefabPools)
				if (p._spawned.Contains(instance)) return true;
			return false;
		}

		public void DespawnAll()
		{
			foreach (PrefabPool p in prefabPools)
				foreach (Transform t in p.spawned) Despawn(t);
		}
	}
}
