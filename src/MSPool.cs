/*
 * Recycles copies of one MSBehaviour prefab, kept as children of a pool object that survives scene
 * loads. Spawn moves an item from the despawned list to the spawned list, creating one when none
 * is free. Despawn disables the item, recentres it and moves it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MSPool : MonoBehaviour
{
	public MSBehaviour poolObject;

	private List<MSBehaviour> _spawnedList = new List<MSBehaviour>();
	private List<MSBehaviour> _despawnedList = new List<MSBehaviour>();

	public static MSPool GetPoolByName(string name)
	{
		MSPool[] pools = (MSPool[])FindObjectsOfType(typeof(MSPool));

		foreach (MSPool pool in pools)
		{
			if (pool.name.Equals(name))
			{
				return pool;
			}
		}
		
		return null;
	}

	public int poolSize
	{
		get
		{
			return _despawnedList.Count + _spawnedList.Count;
		}
		set
		{
			int count = _despawnedList.Count + _spawnedList.Count;
			// The setter only grows the pool: with 3 spawned and 2 free, setting 10 creates 5,
			// while setting 4 creates none.
			int amount = Mathf.Max(0, value - count);
			CreatePoolObjects(amount);
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy()
	{
		_despawnedList.Clear();
		_spawnedList.Clear();
	}

	void CreatePoolObject()
	{
		MSBehaviour item = Instantiate(poolObject) as MSBehaviour;
		// Items are handed out disabled, and Spawn leaves enabling them to the caller.
		item.enabled = false;
		item.transform.parent = transform;
		item.transform.localPosition = Vector3.zero;
		_despawnedList.Add(item);
	}

	void CreatePoolObjects(int amount)
	{
		for (int i = 0; i < amount; i++)
		{
			CreatePoolObject();
		}
	}

	public MSBehaviour Spawn()
	{
		if (_despawnedList.Count == 0)
		{
			CreatePoolObject();
		}

		MSBehaviour item = _despawnedList[0];
		_despawnedList.Remove(item);
		_spawnedList.Add(item);

		return item;
	}

	public void Despawn(MSBehaviour item)
	{
		_spawnedList.Remove(item);
		item.enabled = false;
		item.transform.localPosition = Vector3.zero;
		_despawnedList.Add(item);
	}

	public void DespawnAll()
	{
		// The list is copied first because Despawn removes each item from _spawnedList during the
		// loop.
		MSBehaviour[] items = _spawnedList.ToArray();

		foreach (MSBehaviour item in items)
		{
			Despawn(item);
		}
	}
}
