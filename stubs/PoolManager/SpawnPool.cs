// Stand-in for the PoolManager plug-in's pools (SpawnPoolsDict, SpawnPool); the rest of the
// plug-in is src/PoolManager.dll.cs. Despawned copies wait, inactive, under their pool's object.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoolsDict : Dictionary<string, SpawnPool> {
}

public class SpawnPool : MonoBehaviour {
	public string poolName;
	readonly List<Transform> prefabs = new List<Transform>();
	readonly List<Transform> spawned = new List<Transform>();

	void Awake () {
		PoolManager.Pools[poolName] = this;
	}

	void OnDestroy () {
		if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool pool) && pool == this) {
			PoolManager.Pools.Remove(poolName);
		}
	}

	/// <summary>Re-uses a despawned copy of the prefab, or makes one, and sends it OnSpawned.</summary>
	public Transform Spawn (Transform prefab, Vector3 pos, Quaternion rot) {
		Transform inst = null;
		for (int i = 0; i < spawned.Count && inst == null; i++) {
			if (spawned[i] && prefabs[i] == prefab && !spawned[i].gameObject.activeSelf) {
				inst = spawned[i];
			}
		}
		if (inst == null) {
			inst = (Transform)Instantiate(prefab, pos, rot);
			inst.parent = transform;
			prefabs.Add(prefab);
			spawned.Add(inst);
		}
		inst.parent = transform;
		inst.position = pos;
		inst.rotation = rot;
		PoolManagerUtils.SetActive(inst.gameObject, true);
		inst.gameObject.SendMessage("OnSpawned");
		return inst;
	}

	/// <summary>Deactivates a copy and takes it back under the pool; an object placed in the scene is only deactivated.</summary>
	public void Despawn (Transform inst) {
		PoolManagerUtils.SetActive(inst.gameObject, false);
		if (spawned.Contains(inst)) {
			inst.parent = transform;
		}
	}

	public void DespawnAll () {
		foreach (Transform inst in spawned.ToArray()) {
			if (inst && PoolManagerUtils.activeInHierarchy(inst.gameObject)) {
				Despawn(inst);
			}
		}
	}
}
