// Plain stand-in for RageSpline's RageGroup (a vector-art renderer, not rebuilt): counts the
// refreshes of its path list.
using UnityEngine;

public class RageGroup : MonoBehaviour
{
	public int PathListUpdates { get; private set; }

	public void UpdatePathList()
	{
		PathListUpdates++;
	}
}
