// Replacement for the effects pool of an outside effects pack (outside code that can't be had),
// written from its callers: it keeps inactive copies of each prefab in the current scene, hands
// them out in turn, makes a copy of a prefab that was never preloaded, and activates the one
// handed out when asked.
using System.Collections.Generic;
using UnityEngine;

public static class CFX_SpawnSystem
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, int> turns = new Dictionary<GameObject, int>();

	public static void PreloadObject(GameObject prefab, int count)
	{
		List<GameObject> pool = Pool(prefab);
		for (int i = 0; i < count; i++) pool.Add(Copy(prefab));
	}

	public static GameObject GetNextObject(GameObject prefab, bool activate)
	{
		List<GameObject> pool = Pool(prefab);
		if (pool.Count == 0) pool.Add(Copy(prefab));
		int turn = turns.TryGetValue(prefab, out int t) ? t % pool.Count : 0;
		turns[prefab] = turn + 1;
		if (activate) pool[turn].SetActive(true);
		return pool[turn];
	}

	// Copies of a scene that was left are gone: the pool starts again.
	static List<GameObject> Pool(GameObject prefab)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> pool) || (pool.Count > 0 && !pool[0]))
			pools[prefab] = pool = new List<GameObject>();
		return pool;
	}

	static GameObject Copy(GameObject prefab)
	{
		GameObject copy = (GameObject)Object.Instantiate(prefab);
		copy.SetActive(false);
		return copy;
	}
}
