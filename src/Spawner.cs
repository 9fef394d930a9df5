using UnityEngine;

/// <summary>
/// Makes and removes objects from prefabs under Resources.
/// </summary>
public static class Spawner {

	public static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(Resources.Load(prefabName), position, rotation) as GameObject;
	}

	public static void Kill(GameObject go)
	{
		Object.Destroy(go);
	}
}
