// Stand-in for Unity's physics, for a 2D game: box colliders in x and y, bodies with gravity,
// bounciness and friction, OnCollisionEnter, layer ignores and raycasts along z; and the
// orthographic Camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public class Collider : Component
	{
		/// <summary>
		/// The box's size in x and y, before the transform's scale.
		/// </summary>
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public float bounciness;
		public float friction = 0.4f;

		public Bounds bounds
		{
			get { return Box(transform, size); }
		}

		/// <summary>
		/// A box of the size at the transform's position, scaled by it, one unit deep.
		/// </summary>
		internal static Bounds Box(Transform transform, Vector3 size)
		{
			Vector3 scale = transform.localScale;
			return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 1f));
		}
	}

	public class Renderer : Component
	{
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get { return Collider.Box(transform, size); }
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>
		/// The mass is 1, so a force of each mode changes the velocity by its value or its value times
		/// the step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			bool perStep = mode == ForceMode.Force || mode == ForceMode.Acceleration;
			velocity += perStep ? force * Time.deltaTime : force;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 impactForceSum;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// A bounce slower than this comes to rest.
		/// </summary>
		private const float RestSpeed = 1f;

		private static readonly HashSet<int> _ignoredLayers = new HashSet<int>();
		private static HashSet<KeyValuePair<Collider, Collider>> _contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			_ignoredLayers.Clear();
			_contacts.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			foreach (int key in new int[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
			{
				if (ignore)
				{
					_ignoredLayers.Add(key);
				}
				else
				{
					_ignoredLayers.Remove(key);
				}
			}
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return _ignoredLayers.Contains(layer1 * 32 + layer2);
		}

		private static List<Collider> ActiveColliders()
		{
			List<Collider> result = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeSelf)
				{
					result.AddRange(go.GetComponents<Collider>());
				}
			}
			return result;
		}

		/// <summary>
		/// Moves each non-kinematic body and stops it against the solid colliders of objects without
		/// a moving body.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			List<Collider> obstacles = new List<Collider>();
			foreach (Collider collider in ActiveColliders())
			{
				Rigidbody body = collider.rigidbody;
				if ((body == null || body.isKinematic) && !collider.isTrigger)
				{
					obstacles.Add(collider);
				}
			}

			HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collision, Collision>> entered = new List<KeyValuePair<Collision, Collision>>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				Rigidbody body = go.rigidbody;
				if (!go.activeSelf || body == null || body.isKinematic)
				{
					continue;
				}
				body.velocity += gravity * deltaTime;
				go.transform.position += body.velocity * deltaTime;

				Collider bodyCollider = go.collider;
				if (bodyCollider == null || bodyCollider.isTrigger)
				{
					continue;
				}
				foreach (Collider obstacle in obstacles)
				{
					if (obstacle.gameObject == bodyCollider.gameObject || GetIgnoreLayerCollision(bodyCollider.gameObject.layer, obstacle.gameObject.layer))
					{
						continue;
					}
					Collision collision = Resolve(bodyCollider, body, obstacle);
					if (collision == null)
					{
						continue;
					}
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(bodyCollider, obstacle);
					contacts.Add(pair);
					if (!_contacts.Contains(pair))
					{
						Collision other = new Collision();
						other.gameObject = bodyCollider.gameObject;
						other.collider = bodyCollider;
						other.impactForceSum = collision.impactForceSum;
						entered.Add(new KeyValuePair<Collision, Collision>(collision, other));
					}
				}
			}
			_contacts = contacts;

			foreach (KeyValuePair<Collision, Collision> contact in entered)
			{
				contact.Value.gameObject.SendMessage("OnCollisionEnter", contact.Key);
				contact.Key.gameObject.SendMessage("OnCollisionEnter", contact.Value);
			}
		}

		/// <summary>
		/// Pushes the body out of the obstacle along the shallower axis and turns its normal speed
		/// back by the obstacle's bounciness. Returns null when the two do not touch.
		/// </summary>
		private static Collision Resolve(Collider bodyCollider, Rigidbody body, Collider obstacle)
		{
			Bounds a = bodyCollider.bounds;
			Bounds b = obstacle.bounds;
			float overlapX = Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x);
			float overlapY = Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y);
			if (overlapX <= 0f || overlapY <= 0f)
			{
				return null;
			}

			Vector3 normal = overlapY <= overlapX
				? new Vector3(0f, a.center.y >= b.center.y ? 1f : -1f, 0f)
				: new Vector3(a.center.x >= b.center.x ? 1f : -1f, 0f, 0f);
			bodyCollider.transform.position += normal * Mathf.Min(overlapX, overlapY);

			Vector3 velocity = body.velocity;
			float normalSpeed = velocity.x * normal.x + velocity.y * normal.y;
			float impact = normalSpeed < 0f ? -normalSpeed : 0f;
			if (impact > 0f)
			{
				float bounce = impact * obstacle.bounciness;
				if (bounce < RestSpeed)
				{
					bounce = 0f;
				}
				Vector3 tangent = new Vector3(normal.y, -normal.x, 0f);
				float tangentSpeed = velocity.x * tangent.x + velocity.y * tangent.y;
				float slowed = Mathf.Max(0f, Mathf.Abs(tangentSpeed) - obstacle.friction * impact);
				tangentSpeed = tangentSpeed < 0f ? -slowed : slowed;
				body.velocity = normal * bounce + tangent * tangentSpeed + new Vector3(0f, 0f, velocity.z);
			}

			Collision collision = new Collision();
			collision.gameObject = obstacle.gameObject;
			collision.collider = obstacle;
			collision.impactForceSum = normal * impact;
			return collision;
		}

		/// <summary>
		/// Hits the nearest collider, triggers included, whose box holds the ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider collider in ActiveColliders())
			{
				Bounds bounds = collider.bounds;
				if (ray.origin.x < bounds.min.x || ray.origin.x > bounds.max.x || ray.origin.y < bounds.min.y || ray.origin.y > bounds.max.y)
				{
					continue;
				}
				float distance = bounds.center.z - ray.origin.z;
				if (!found || distance < hitInfo.distance)
				{
					found = true;
					hitInfo.collider = collider;
					hitInfo.distance = distance;
				}
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.activeSelf && go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
					{
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Screen pixels count from the bottom left.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 center = transform.position;
			return new Vector3(
				center.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				center.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
				center.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 center = transform.position;
			return new Vector3(
				((position.x - center.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
				((position.y - center.y) / orthographicSize + 1f) * 0.5f * Screen.height,
				position.z - center.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = 0f;
			return new Ray(ScreenToWorldPoint(position), new Vector3(0f, 0f, 1f));
		}
	}
}
