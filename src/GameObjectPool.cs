/*
 * Pools Unity GameObjects cloned from one prefab and parents every clone under a single holder
 * object so they stay grouped in the scene. The base pool asks this class to make new entries,
 * find an entry by its GameObject and trim surplus free entries. The holder must exist before Init
 * runs, because Init immediately builds the starting entries.
 */
using UnityEngine;

public class GameObjectPool : Pool<GameObject>
{
	public GameObject Prefab;
	private GameObject _parentGO;

	public GameObjectPool(GameObject prefab,
		int initialPoolSize,
		GameObject parentPrefab = null,
		float keepFreeAtCleanUpPercentage = 0.2f,
		float cleanUpPercentage = 0.25f) : base(initialPoolSize, keepFreeAtCleanUpPercentage, cleanUpPercentage)
	{
		Prefab = prefab;
		if (parentPrefab != null)
		{
			// A supplied parent prefab is cloned, not used directly, so each pool gets its own
			// holder instance.
			_parentGO = (GameObject)GameObject.Instantiate(parentPrefab);
		}
		else
		{
			_parentGO = new GameObject(prefab.name + "PoolParent");
		}

		// Init is called last because MakeNewPoolObject reads Prefab and _parentGO.
		Init();
	}

	protected override IPoolObject<GameObject> MakeNewPoolObject()
	{
		return new GameObjectPoolObject(Prefab, _parentGO);
	}

	public override IPoolObject<GameObject> FindPoolObjectViaItsObject(GameObject obj)
	{
		IPoolObject<GameObject> result = null;
		// Linear search by reference; returns null when the object did not come from this pool.
		foreach (IPoolObject<GameObject> poolObj in _pool)
		{
			if (poolObj.GetObject() == obj)
			{
				result = poolObj;
				break;
			}
		}

		return result;
	}

	protected override void CleanUp()
	{
		int cleanUpAmount = CalculateCleanUpAmount();
		if (cleanUpAmount <= 0)
		{
			return;
		}

		// Walks backwards so RemoveAt does not shift entries not yet visited. Only free entries
		// are destroyed, and the loop stops once the amount from CalculateCleanUpAmount has been
		// removed.
		for (int i = _pool.Count - 1; i >= 0; i--)
		{
			if (!_pool[i].IsFree())
			{
				continue;
			}

			_pool[i].Reset();

			GameObject.Destroy(_pool[i].GetObject());

			_pool.RemoveAt(i);
			cleanUpAmount--;
			
			if (cleanUpAmount <= 0)
			{
				return;
			}
		}
	}
}
