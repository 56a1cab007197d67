/*
 * Every 8 to 20 seconds, takes a powerup from a pool of three and places it at a random spawn
 * point that is not in use. A spawn position leaves the free list while a powerup stands on it. It
 * comes back through ResetPowerup, which Powerup calls on pickup, on timeout or when InitAs fails.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PowerupSpawner : MonoBehaviour
{
	public static PowerupSpawner Instance;
	
	public GameObject PowerupPrefab;
	
	public Transform[] SpawnTransforms;
	
	private GameObjectPool _powerupPool;
	
	private List<Vector3> _freeSpawnPositionsList;
	
	private const float MinSpawnTime = 8f;
	private const float MaxSpawnTime = 20f;
	
	private float _nextSpawnTimeStamp;
	
		
	private void Awake()
	{
		// Clears the static Powerup events so that only listeners added after this point remain.
		Powerup.ResetEvents();
	}
	
	private void Start()
	{
		Instance = this;
		_powerupPool = new GameObjectPool(PowerupPrefab, 3, null, 0.2f, 0.25f);
		_freeSpawnPositionsList = new List<Vector3>();
		
		foreach(Transform transform in SpawnTransforms)
		{
			_freeSpawnPositionsList.Add(transform.position);
		}
		
		_nextSpawnTimeStamp = Time.time + UnityEngine.Random.Range(MinSpawnTime, MaxSpawnTime);
	}
	
	
	
	private void Update()
	{
		if (Time.time >= _nextSpawnTimeStamp)
		{
			_nextSpawnTimeStamp = Time.time + UnityEngine.Random.Range(MinSpawnTime, MaxSpawnTime);
			
			SpawnPowerupAtRandomSpawnPos();
		}
		
		
	}
	
	private void SpawnPowerupAtRandomSpawnPos()
	{
		// With every spawn point taken, this tick spawns nothing and waits for the next timestamp.
		if (_freeSpawnPositionsList.Count <= 0)
		{
			return;
		}
		
		int randomIndex = UnityEngine.Random.Range(0, _freeSpawnPositionsList.Count);
		
		Vector3 pos = _freeSpawnPositionsList[randomIndex];
		_freeSpawnPositionsList.RemoveAt(randomIndex);
		
		GameObject powerup = _powerupPool.GetFreeObject();
		powerup.transform.position = pos;
	}
	
	
	
	public void ResetPowerup(GameObject powerupGO)
	{
		// The powerup's current position goes back into the free list, so the powerup must still
		// stand on its spawn point.
		_freeSpawnPositionsList.Add(powerupGO.transform.position);
		_powerupPool.ResetObject(powerupGO);
	}
}
