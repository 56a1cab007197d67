using UnityEngine;
using iGUI;

public class FireMen : MonoBehaviour {
	public Collider TouchCollider;
	public Renderer RescueNetRenderer;
	
	private enum MovementDirection
	{
	 	None,
		Left,
		Right
	}
	
	private const float _motivationIncreaseStep = 0.01f;
	/// <summary>
	/// A loss costs five times what a catch gains, so five catches offset one loss.
	/// </summary>
	private const float _motivationDecreaseStep = 0.05f;
	private const float _swipeMovementTime = 1.75f;
	
	// motivation value, that increases and decreases with points for saving desks / losing desks
	private static float _motivation;
	
	// speed variables used by speed powerup
	private float _speedPowerupFactor;
	/// <summary>
	/// Speed and stretch end times are compared with Time.time in Update.
	/// </summary>
	private float _speedPowerupTimeStamp;
	
	// stretch variables for strech powerup
	private float _stretchPowerupTimeStamp;
	private bool _isStretched;
	
	private Vector3 _minMovementPos;
	private Vector3 _maxMovementPos;
	
	private iGUIProgressBar _motivationBar;
	
	// input fields
	private bool _inputHits = false;
	private Vector3 _inputPosWorld;
	
	private Vector3 _targetPos;
	
	private bool _isFingerLockedOn = false;
	
	// animation fields
	private Vector3 _prevPos;
	private MovementDirection _currentMovementDirection;
	private tk2dAnimatedSprite _animation;
	private bool _isXFlipped;
	
	// animationnames
	private string _walkAnimationName;
	private string _idleAnimationName;
	
	void Start ()
	{
		this._walkAnimationName = "FireMen_Walk";
		this._idleAnimationName = "FireMen_Idle";
		
		
		this._speedPowerupFactor = 1.0f;
		// Starts full in each new game.
		_motivation = 1.0f;
		this._motivationBar = iGUICode_Ingame.getInstance().MotivationBar;
		
		this._minMovementPos = Vector3.zero;
		this._maxMovementPos = Vector3.zero;
		
		Bounds bounds = GlobalData.GetOrthographicMainCameraBounds();
		this._minMovementPos.x = bounds.min.x + this.RescueNetRenderer.bounds.size.x * 0.5f;
		// Mirrors the left limit around x = 0. The net's half width keeps it fully on screen at
		// either end.
		this._maxMovementPos.x = this._minMovementPos.x * -1.0f;
		
		// These handlers are subscribed in Start and removed in OnDestroy.
		Powerup.MotivationActivationEvent += IncreaseMotivation;
		Powerup.SpeedActivationEvent += this.OnSpeedPowerupActivation;
		Powerup.StretchActivationEvent += this.OnStretchPowerupActivation;
		
		// animation init
		this._prevPos = this.transform.position;
		this._currentMovementDirection = MovementDirection.None;
		this._animation = this.gameObject.GetComponent<tk2dAnimatedSprite>();
	}
	
	void OnDestroy()
	{
		Powerup.MotivationActivationEvent -= IncreaseMotivation;
		Powerup.SpeedActivationEvent -= this.OnSpeedPowerupActivation;
		Powerup.StretchActivationEvent -= this.OnStretchPowerupActivation;
	}
	
	void OnSpeedPowerupActivation(float powerupFactor, float endTimeStamp)
	{
		this._speedPowerupFactor = powerupFactor;
		this._speedPowerupTimeStamp = endTimeStamp;
	}
	
	void OnStretchPowerupActivation(float endTimeStamp)
	{
		this._stretchPowerupTimeStamp = endTimeStamp;
		// Swapping names before UpdateAnimation makes the current clip switch to the stretched one
		// at once.
		this._walkAnimationName = "FireMen_StretchedWalk";
		this._idleAnimationName = "FireMen_StretchedIdle";
		this.UpdateAnimation(this.CheckMovementDirection());
		this._isStretched = true;
	}
	
	/// <summary>
	/// animates the fireman according to his movement direction
	/// </summary>
	/// <param name='shouldBeRight'>
	/// true if fireman moves to the right side, false if fireman moves to the left side
	/// </param>
	void SetTextureOrientation(bool shouldBeRight)
	{
		if (shouldBeRight)
		{
			if (this._isXFlipped)
			{
				// flip x again
				this._animation.FlipX();
				this._isXFlipped = false;
			}
		}else
		{
			if (!this._isXFlipped)
			{
				// flip x
				this._animation.FlipX();
				this._isXFlipped = true;
			}
		}
	}
	
	public void Update ()
	{
		Vector3 inputPos = Vector3.zero;
		
		// Resets the factor to 1 once its end time passes, so the speed returns to normal.
		if (_speedPowerupFactor != 1.0f && Time.time >= this._speedPowerupTimeStamp)
		{	
			this._speedPowerupFactor = 1.0f;
		}
		
		if (this._isStretched && Time.time >= this._stretchPowerupTimeStamp)
		{
			this._isStretched = false;
			this._walkAnimationName = "FireMen_Walk";
			this._idleAnimationName = "FireMen_Idle";
			this.UpdateAnimation(this.CheckMovementDirection());
		}
		
		if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Began || 
			Input.GetTouch(0).phase == TouchPhase.Moved ||
			Input.GetTouch(0).phase == TouchPhase.Stationary))
		{
			inputPos = this.GetTouchPos();
		}else if (Input.GetMouseButton(0))
		{
			inputPos = this.GetMousePos();
		}else
		{
			this._isFingerLockedOn = false;
		}
		
		// A zero position means no input; a touch exactly at the screen origin is ignored too.
		if (inputPos != Vector3.zero)
		{
			// convert to World coordinate
			this._inputPosWorld = Camera.main.ScreenToWorldPoint(inputPos);
			
			// fire the raycast
			Ray ray = Camera.main.ScreenPointToRay(inputPos);
			RaycastHit hit;
			
		    // A hit on the net's trigger locks the finger onto the net.
		    if (Physics.Raycast(ray, out hit) && hit.transform.tag == "TrampolineTouchTrigger")
			{
				this._inputHits = true;
			}else
			{
				this._inputHits = false;
			}
			
			// check if the finger/mouse click is already touching the screen. Then it will be locked on

			if (this._inputHits)
			{
				this._isFingerLockedOn = true;
			}
			
			// Input inside the touch strip's height also locks on; once locked, the finger steers
			// the net anywhere until it lifts.
			if (this._isFingerLockedOn || (this.TouchCollider != null &&
				this._inputPosWorld.y < this.TouchCollider.bounds.max.y &&
				this._inputPosWorld.y > this.TouchCollider.bounds.min.y))
			{
				this._isFingerLockedOn = true;
				this._targetPos = this._inputPosWorld;
			}
		}
		
		// Runs every frame, so the net keeps easing toward the last target after release.
		this.MoveToUpdate (this._targetPos);
		
		// The bar is refreshed only every 5th frame.
		if (Time.frameCount % 5 == 0)
		{
			this._motivationBar.value = _motivation;
		}
		
		MovementDirection currentMovement = CheckMovementDirection();
		if (_currentMovementDirection != currentMovement)
		{
			this._currentMovementDirection = currentMovement;
			UpdateAnimation(_currentMovementDirection);
		}
		
		this._prevPos = this.transform.position;
	}
	
	private MovementDirection CheckMovementDirection()
	{
		// treshold manages if the object moved enough (because it only is a movement when the object actually moves, not because of accuracy of decimal numbers)
		float treshold = 0.02f;
		MovementDirection curDirection = MovementDirection.None;
		// Moves under 0.02 units per frame count as None, so small jitter shows the idle clip.
		if (this.transform.position.x + treshold < this._prevPos.x)
		{
			curDirection = MovementDirection.Left;
		}else if (this.transform.position.x - treshold > this._prevPos.x)
		{
			curDirection = MovementDirection.Right;
		}
		return curDirection;
	}
	
	/// <summary>
	/// Update the specified movementDirection. Animates the Fireman as fitting
	/// </summary>
	/// <param name='movementDirection'>
	/// Movement direction. Used to call the right walk/idle animation and adjust side orientation
	/// </param>
	private void UpdateAnimation(MovementDirection movementDirection)
	{
		switch (movementDirection)
		{
			case MovementDirection.Left:
				this._animation.Play(this._walkAnimationName);
				this.SetTextureOrientation(false);
				break;
			case MovementDirection.Right:
				this._animation.Play(this._walkAnimationName);
				this.SetTextureOrientation(true);
				break;
			case MovementDirection.None:
				this._animation.Play(this._idleAnimationName);
				// Idle always faces right.
				this.SetTextureOrientation(true);
				break;
		}
	}
	
	private Vector3 GetTouchPos()
	{
		Vector3 pos = Vector3.zero;
		if (Input.touchCount > 0)
		{
			pos = Input.GetTouch(0).position;
		}
		return pos;
	}
	
	private Vector3 GetMousePos()
	{
		Vector3 pos = Vector3.zero;
		if (Input.GetMouseButton(0))
		{
			pos = Input.mousePosition;
		}
		return pos;
	}
	
	/// <summary>
	/// increases the motivation
	/// </summary>
	/// <param name="factor">multiplication factor</param>
	public static void IncreaseMotivation(float factor = 1.0f)
	{
		// Clamped to 0..1; with factor 1 each call adds 0.01.
		_motivation = Mathf.Clamp01(_motivation + _motivationIncreaseStep * factor);
	}
	
	/// <summary>
	/// decreases the motivation
	/// </summary>
	/// <param name="factor">multiplication factor</param>
	public static void DecreaseMotivation(float factor = 1.0f)
	{
		_motivation = Mathf.Clamp01(_motivation - _motivationDecreaseStep * factor);
	}
	
	/// <summary>
	/// returns the current motivation
	/// </summary>
	/// <returns>current motivation</returns>
	public static float GetMotivation()
	{
		return _motivation;
	}
	
	private void MoveToUpdate(Vector3 targetPos)
	{
		targetPos.z = this.transform.position.z;
		targetPos.y = this.transform.position.y;
		targetPos.x = Mathf.Clamp(targetPos.x, this._minMovementPos.x , this._maxMovementPos.x);
		// Time shrinks with the power-up: factor 2 gives 1.75 / 2 = 0.875 seconds to reach the
		// target.
		iTween.MoveUpdate(gameObject, iTween.Hash("position", targetPos,
			"time", _swipeMovementTime / _speedPowerupFactor));
	}
}
