using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	public void DespawnAll () { //clear every pool before a scene change
		foreach (SpawnPool pool in PoolManager.Pools.Values)
			pool.DespawnAll ();
	}
}
