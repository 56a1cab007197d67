using UnityEngine;

/// <summary>
/// Velocity limiter. This class clamps the GameObject with its velocity between a min/max range
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class VelocityLimiter : MonoBehaviour
{	
	public Vector3 MaxVelocity;
	
	private void FixedUpdate()
	{
		// Kinematic bodies are skipped because their velocity is not driven by physics.
		if (rigidbody.isKinematic == false)
		{
			if (Mathf.Abs(rigidbody.velocity.x) > MaxVelocity.x || Mathf.Abs(rigidbody.velocity.y) > MaxVelocity.y || Mathf.Abs(rigidbody.velocity.z) > MaxVelocity.z)
			{
				Vector3 velocity = Vector3.zero;
					
				velocity.x = Mathf.Clamp(rigidbody.velocity.x, -MaxVelocity.x, MaxVelocity.x);
				velocity.y = Mathf.Clamp(rigidbody.velocity.y, -MaxVelocity.y, MaxVelocity.y);
				velocity.z = Mathf.Clamp(rigidbody.velocity.z, -MaxVelocity.z, MaxVelocity.z);
				
				rigidbody.velocity = velocity;
			}
		}
	}
}
