/*
 * Animates the net. A vertical impact of at least 5 plays the current clip with a trampoline
 * sound. A Stretch powerup swaps in the stretched clip until the event's end time, when Update
 * restores the normal clip. The component subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class RescueNet : MonoBehaviour
{
	public RescueNet Instance
	{
		get; 
		private set;
	}
	
	/// <summary>
	/// Compared with the absolute vertical impact force: 4 skips the bounce, 5 plays it.
	/// </summary>
	private const float MinImpactForceForBounceAnimation = 5f;
	
	private tk2dAnimatedSprite _animation;
	
	private float _stretchPowerupTimeStamp;
	
	private bool _isStretched;
	
	private void Start()
	{
		Instance = this;
		_isStretched = false;
		_animation = GetComponent<tk2dAnimatedSprite>();
		Powerup.StretchActivationEvent += OnStretchPowerupActivation;
	}
	
	private void OnDestroy()
	{
		Powerup.StretchActivationEvent -= OnStretchPowerupActivation;
	}
	
	private void OnStretchPowerupActivation(float endTimeStamp)
	{
		_stretchPowerupTimeStamp = endTimeStamp;
		
		_animation.clipId = _animation.GetClipIdByName("RescueNet_Stretched");
		_animation.Play();
		// After setting the clip, it is stopped on its first frame until a collision plays it.
		_animation.StopAndResetFrame();
		
		_isStretched = true;
	}
	
	private void Update()
	{
		if (_isStretched && Time.time >= _stretchPowerupTimeStamp)
		{
			_animation.clipId = _animation.GetClipIdByName("RescueNet");
			_animation.Play();
			_animation.StopAndResetFrame();
			
			_isStretched = false;
		}
	}
	
	private void OnCollisionEnter(Collision collisionInfo)
	{
		// Play trampoline anim
		float forceY = Mathf.Abs(collisionInfo.impactForceSum.y);
		if (forceY >= MinImpactForceForBounceAnimation && _animation != null)
		{
			AudioController.Play ("Trampoline");
			_animation.Play();
		}
	}
}
