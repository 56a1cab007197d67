/*
 * A generic pool that reuses entries and creates new ones when none are free. It counts entries in
 * use and, after each return, asks the subclass to trim surplus free entries using
 * CalculateCleanUpAmount. Subclasses build entries, locate them by object and perform the removal,
 * and must call Init once their own fields are ready.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public abstract class Pool<T>
{
	protected int InitialPoolSize;
	protected List<IPoolObject<T>> _pool;

	private int _usedObjectCount;
	private float _cleanUpPercentage;
	private float _keepFreeAtCleanUpPercentage;

	protected abstract void CleanUp();

	public abstract IPoolObject<T> FindPoolObjectViaItsObject(T obj);

	protected abstract IPoolObject<T> MakeNewPoolObject();

	protected Pool(	int initialPoolSize,
						float keepFreeAtCleanUpPercentage = 0.2f,
						float cleanUpPercentage = 0.25f)
	{
		_pool = new List<IPoolObject<T>>(initialPoolSize);
		InitialPoolSize = initialPoolSize;

		_keepFreeAtCleanUpPercentage = Mathf.Clamp01(keepFreeAtCleanUpPercentage);
		// Clamping the cleanup share to at least the kept share means that when cleanup triggers,
		// the unused count is at least the number kept, so the amount is never negative.
		_cleanUpPercentage = Mathf.Clamp(cleanUpPercentage, _keepFreeAtCleanUpPercentage, 1f);
	}

	public int Count
	{
		get { return _pool.Count; }
	}

	public int CountActive
	{
		get { return _usedObjectCount; }
	}

	protected void Init()
	{
		for (int i = 0; i < InitialPoolSize; i++)
		{
			_pool.Add(MakeNewPoolObject());
		}
	}

	public IPoolObject<T> GetFreePoolObject()
	{
		IPoolObject<T> result = null;
		bool foundFreeObject = false;

		// Returns the first free entry found; when none is free a new one is appended, so this
		// call always returns an entry.
		foreach (IPoolObject<T> obj in _pool)
		{
			if (obj.IsFree())
			{
				result = obj;
				foundFreeObject = true;
				break;
			}
		}

		if (!foundFreeObject)
		{
			result = MakeNewPoolObject();

			_pool.Add(result);
		}

		result.Activate();
		_usedObjectCount++;

		return result;
	}

	public T GetFreeObject()
	{
		return GetFreePoolObject().GetObject();
	}

	public ReadOnlyCollection<IPoolObject<T>> GetReadOnlyPoolList()
	{
		return _pool.AsReadOnly();
	}

	public void ResetAllObjects()
	{
		foreach (IPoolObject<T> obj in _pool)
		{
			obj.Reset();
		}
		_usedObjectCount = 0;

		CleanUp();
	}

	public void ResetObject(T obj)
	{
		IPoolObject<T> poolObj = FindPoolObjectViaItsObject(obj);
		if (poolObj == null)
		{
			return;
		}

		poolObj.Reset();
		// Objects not found in the pool return early, before the used count changes.
		_usedObjectCount--;

		CleanUp();
	}

	protected int CalculateCleanUpAmount()
	{
		int unusedObjectCount = Count - CountActive;
		float minimumFreeObjectsCount = Count * _keepFreeAtCleanUpPercentage;

		// Example: 20 entries with 15 in use leaves 5 unused, which is not below 20 × 0.25 = 5, so
		// (int)(5 − 20 × 0.2) = 1 entry is removed.
		if (unusedObjectCount < Count * _cleanUpPercentage)
		{
			return 0;
		}

		return (int)(unusedObjectCount - minimumFreeObjectsCount);
	}
}
