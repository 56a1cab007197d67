/*
 * Removes every Renderer on this object at Awake, hiding it while other components stay.
 */
using UnityEngine;

public class DestroyRendererOnAwake : MonoBehaviour {
	void Awake () {
		Renderer[] renderers = this.gameObject.GetComponents<Renderer>();
		
		for (int i = 0; i < renderers.Length; ++i)
		{
			Destroy(renderers[i]);
		}
	}
}
