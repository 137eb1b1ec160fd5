using UnityEngine;

/// <summary>
/// What the spawn manager and its spawn points share.
/// </summary>
public interface ICombatantSpwan
{
	void ResetSpawn();

	bool IsSpawnDone();

	GameObject Spawn();

	GameObject Spawn(string path);
}

/// <summary>
/// A spawn point: Spawn(path) creates the prefab at path where the point stands.
/// </summary>
public abstract class AbsCombatantSpawn : MonoBehaviour, ICombatantSpwan
{
	public string spawnName;

	public abstract void ResetSpawn();

	public abstract bool IsSpawnDone();

	public abstract GameObject Spawn();

	/// <summary>
	/// Null when there is no prefab at path.
	/// </summary>
	public virtual GameObject Spawn(string path)
	{
		GameObject prefab = Resources.Load(path) as GameObject;
		if(prefab == null)
		{
			return null;
		}
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.position = transform.position;
		go.transform.rotation = transform.rotation;
		return go;
	}
}
