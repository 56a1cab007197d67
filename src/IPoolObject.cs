/*
 * Contract for poolable objects: reset, report free state, expose object, activate.
 */
using UnityEngine;

public interface IPoolObject<T>
{
	void Reset();
	bool IsFree();
	T GetObject();
	void Activate();
}
