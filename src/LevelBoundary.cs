/*
 * Moves a boundary collider just outside one edge of the view when the object wakes.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class LevelBoundary : MonoBehaviour {

	public Side Orientation;

	private void Awake()
	{
		// Always align to screen edge
		MoveToCameraEdge();
	}

	private void MoveToCameraEdge()
	{
		Vector3 pos = transform.position;
		switch (Orientation)
		{
			case Side.Top:
				// Half the view extent plus half the collider size from the world origin; this
				// matches the screen edge for an orthographic main camera centred there, leaving
				// the collider just off-screen.
				pos.y = Camera.main.orthographicSize + collider.bounds.size.y * 0.5f;
				break;

			case Side.Bottom:
				pos.y = (Camera.main.orthographicSize + collider.bounds.size.y * 0.5f) * -1f;
				break;

			case Side.Left:
				pos.x = (Camera.main.aspect * Camera.main.orthographicSize + collider.bounds.size.x * 0.5f) * -1f;
				break;

			case Side.Right:
				pos.x = Camera.main.aspect * Camera.main.orthographicSize + collider.bounds.size.x * 0.5f;
				break;
		}
		transform.position = pos;
	}
}
