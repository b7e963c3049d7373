// Small working replacement of the TrashMan object pool, written from its callers: spawn reuses an
// inactive instance of the prefab or makes a new one; despawnAfterDelay gives it back.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrashMan : MonoBehaviour {
	static TrashMan instance;
	Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	// How often each instance was spawned, so a delayed despawn ends only the spawn that asked for it.
	Dictionary<GameObject, int> spawns = new Dictionary<GameObject, int>();

	// One pool per level, on an object of its own.
	static TrashMan Instance => instance != null ? instance : instance = new GameObject("TrashMan").AddComponent<TrashMan>();

	public static GameObject spawn(GameObject prefab, Vector3 position, Quaternion rotation) {
		var pools = Instance.pools;
		if (!pools.ContainsKey(prefab))
			pools[prefab] = new List<GameObject>();
		var obj = pools[prefab].Find(o => o != null && !o.activeSelf);
		if (obj == null)
			pools[prefab].Add(obj = Instantiate(prefab));
		obj.transform.position = position;
		obj.SetActive(true);
		Instance.spawns[obj] = Instance.spawns.GetValueOrDefault(obj) + 1;
		return obj;
	}

	// Deactivates the object after that many scaled seconds, unless it was destroyed or given back
	// and spawned again meanwhile.
	public static void despawnAfterDelay(GameObject obj, float delay) => Instance.StartCoroutine(despawn(obj, Instance.spawns[obj], delay));

	static IEnumerator despawn(GameObject obj, int spawn, float delay) {
		yield return new WaitForSeconds(delay);
		if (obj != null && Instance.spawns[obj] == spawn)
			obj.SetActive(false);
	}
}
