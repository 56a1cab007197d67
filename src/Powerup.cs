/*
 * A pickup the player taps. Once InitAs has given it a type, it plays that type's idle clip and
 * each frame casts a touch or click ray. When the ray hits its own collider, it fires the static
 * event for its type and plays the pickup clip. It hands itself back to PowerupSpawner when the
 * pickup clip completes or when its eight-second lifetime runs out. Listeners such as RescueNet
 * subscribe to the static events, and PowerupSpawner clears them in its Awake. Activate picks a
 * random type, never Motivation in SuddenSuicide mode.
 */
using System;
using UnityEngine;

public class Powerup : MonoBehaviour
{
	public enum Type
	{
		Speed,
		Motivation,
		Stretch
	
	}
	
	private const int MotivationStrength = 10;
	private const float SpeedFactor = 2.5f;
	private const float SpeedDuration = 10f;
	private const float StretchDuration = 10f;
	
	private tk2dAnimatedSprite _animation;
	
	private bool _wasPickedUp;
	
	// THIS DOES NOT TAKE INTO ACCOUNT ADS, FOREGROUND CHANGES
	// MEANING SOCIAL MODULE, TIPP & TRICKS ETC. COULD FUCK THIS UP
	private float _aliveCountdown;
	
	private bool _isInitialized;
	
	// Events
	public static event Action<float, float> SpeedActivationEvent;
	public static event Action<float> MotivationActivationEvent;
	public static event Action<float> StretchActivationEvent;
	
	// Properties
	public Type PowerupType
	{
		get; 
		private set;
	}
	
	
	private void Awake()
	{
		_isInitialized =false;
		_animation = gameObject.GetComponent<tk2dAnimatedSprite>();
		Reset ();
	}
	
	public static void ResetEvents()
	{
		MotivationActivationEvent = null;
		SpeedActivationEvent = null;
		StretchActivationEvent = null;
	}

	/// <summary>
	/// It refuses when there is no sprite, when it is already initialized, or when no
	/// "&lt;Type&gt;_Idle" clip exists, e.g. "Speed_Idle". In those cases it logs an error and
	/// returns itself to the spawner. Otherwise every type, including the default branch, gets the
	/// same eight-second lifetime.
	/// </summary>
	public void InitAs(Type type)
	{
		if (_animation == null || _isInitialized || _animation.GetClipIdByName(type.ToString() + "_Idle") ==-1)
		{
			ResetMeInPowerupSpawner();
			Debug.LogError("Powerup had a Problem");
			return;
		}
		
		_animation.Play(type.ToString() + "_Idle");
		
		PowerupType = type;
		
		switch (PowerupType)
		{
		case Type.Speed:
			{
				_aliveCountdown = 8f;
				break;
			}
		case Type.Motivation:
			{
				_aliveCountdown = 8f;
				break;
			}
		case Type.Stretch:
			{
				_aliveCountdown = 8f;
				break;
			}
		default:
			{
				_aliveCountdown = 8f;
				break;
			}
		}
		
		_isInitialized = true;
	}
	
	
	private void Update()
	{		
		if (!_isInitialized)
		{
			return;
		}
		
		// Raycast check
		if (!_wasPickedUp)
		{
			// Only a touch that begins this frame or a mouse press this frame counts. Otherwise
			// isTouch is false and the zero ray is never cast.
			bool isTouch = true;
			Ray ray = new Ray(Vector3.zero, Vector3.zero);
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			}
			else if (Input.GetMouseButtonDown(0))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
			else
			{
				isTouch = false;
			}
			
			RaycastHit hit = new RaycastHit();
			if (isTouch && Physics.Raycast(ray, out hit))
			{
				if (hit.transform.gameObject == gameObject)
				{
					_animation.animationCompleteDelegate = PickupAnimationCompleteCallback;
					_animation.Play(PowerupType.ToString() + "_Pickup");
					
					FirePowerupActivationEvent();
					
					_wasPickedUp = true;
				}
			}
		}
			
		// The countdown also runs after pickup, so the object goes back to the spawner on
		// whichever comes first: the timeout or the end of the pickup clip.
		_aliveCountdown -= Time.deltaTime;
		
		
		if (_aliveCountdown <= 0f)
		{
			ResetMeInPowerupSpawner();
		}
	}
	
	private void FirePowerupActivationEvent()
	{
		switch (PowerupType)
		{
		case Type.Speed:
			{
				if (SpeedActivationEvent != null)
				{
					// Listeners get the factor and an absolute end time, e.g. at Time.time 30 they
					// get 2.5 and 40. The sound plays only when someone listens.
					SpeedActivationEvent(SpeedFactor, Time.time + SpeedDuration);
					AudioController.Play("SpeedPowerup");
				}
				break;
			}
		case Type.Motivation:
			{
				if (MotivationActivationEvent != null)
				{
					MotivationActivationEvent(MotivationStrength);
					AudioController.Play("MotivationPowerup");
				}
				break;
			}
		case Type.Stretch:
			{
				if (StretchActivationEvent != null)
				{
					StretchActivationEvent(Time.time+ StretchDuration);
					AudioController.Play("StretchPowerup");
				}
				break;
			}
		default:
			break;
		}
	}
	
	private void PickupAnimationCompleteCallback(tk2dAnimatedSprite sprite, int clipId)
	{
		// Cleared so later clips on this pooled object do not call back again.
		_animation.animationCompleteDelegate = null;
		
		ResetMeInPowerupSpawner();
	}
	
	private void ResetMeInPowerupSpawner()
	{
		PowerupSpawner.Instance.ResetPowerup(gameObject);
	}
	
	private Type GetRandomPowerupType()
	{
		Array powerupTypes = Enum.GetValues(typeof(Type));
		// Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2.
		Type type = (Type)powerupTypes.GetValue(UnityEngine.Random.Range(0, powerupTypes.Length));
		
		// check if suicide mode, and prevent
		// a motivationpowerup
		if (GlobalData.CurrentGameMode == GameMode.SuddenSuicide)
		{
			if (type == Type.Motivation)
			{
				type = GetRandomPowerupType();
			}
		}
		
		
		return type;
	}
	
	private void Reset()
	{
		_wasPickedUp = false;
		_isInitialized = false;
	}
	
	private void Activate()
	{
		InitAs(GetRandomPowerupType());
	}
}
