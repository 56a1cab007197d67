/*
 * Wraps one prefab clone as a pool entry, using the GameObject's active flag as the in-use marker
 * and forwarding "Reset" and "Activate" messages to its scripts.
 */
using UnityEngine;

public class GameObjectPoolObject : IPoolObject<GameObject>
{
	private GameObject _go;

	public GameObjectPoolObject(GameObject prefab, GameObject parentGO = null)
	{
		_go = (GameObject)GameObject.Instantiate(prefab);
		if (parentGO != null)
		{
			_go.transform.parent = parentGO.transform;
		}
		// New entries start inactive, and therefore free.
		Reset();
	}

	public GameObject GetObject()
	{
		return _go;
	}

	public void Reset()
	{
		// Unity does not send messages to inactive objects, so the message goes out before
		// deactivation here and after activation in Activate.
		_go.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

		_go.SetActiveRecursively(false);
	}

	public bool IsFree()
	{
		return !_go.active;
	}

	public void Activate()
	{
		_go.SetActiveRecursively(true);
		_go.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
	}
}
