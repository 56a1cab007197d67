/*
 * Drives one jumper through a chain of movement states: walk to the skyscraper, climb the stairs,
 * walk along the roof, jump, then either die on the floor or settle and walk off. Each state
 * starts an iTween move whose completion callback sets the next state, and the state setter runs
 * that state's handler. Physics is used only between the jump and landing; all other movement is
 * kinematic and tween-driven. The pool's "Reset" and "Activate" messages reach the private Reset
 * and Activate methods, and dead or lost jumpers go back to the pool through JumperSpawner.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
	private const float MinImpactForceForDeath = 10.5f;
	private const float CorpseRemovalDuration = 20f;
	private const float CorpseFadeOutDuration = 2f;

	public enum MovementState
	{
		Idle,
		MoveToSkyscraper,
		UseStaircase,
		MoveToEdgeOfSkyscraper,
		JumpFromSkyscraper,
		MoveToGround,
		MoveToSpawn,
		MoveInMainMenu
	}

	public JumperType Type;
	public Vector2 MinJumpForce;
	public Vector2 MaxJumpForce;
	public float MinMovementSpeed;
	public float MaxMovementSpeed;
	[HideInInspector]
	public float ZAtSpawn;

	public bool IsDead { get; private set; }

	private Vector3 _prevPos;
	private bool _isXFlipped;
	private float _movementSpeedBase;
	private float _movementSpeed;
	private float _maxSleepPosY;
	private bool _alreadyProvidedMotivation;
	private tk2dAnimatedSprite _animation;

	/// <summary>
	/// Seconds left before a dead jumper is returned to the pool; refilled to CorpseRemovalDuration
	/// by Init and Reset.
	/// </summary>
	private float _corpseRemovalCountdown;

	/// <summary>
	/// True while the jumper stands on the roof waiting to jump; it stops orientation updates
	/// during that wait.
	/// </summary>
	private bool _isWaitingForJump;
	private bool _isFadingOut;

	/// <summary>
	/// Frame intervals chosen per jumper in Start, so the periodic checks of different jumpers fall
	/// on varied frames.
	/// </summary>
	private int _textureOrientationUpdateInterval;
	private int _outOfWorldCheckInterval;

	private MovementState _currentMovementState;
	public MovementState CurrentMovementState
	{
		get { return _currentMovementState; }
		private set
		{
			// Assigning the current state again is ignored, so a handler only runs on a real
			// change; callers that want to restart a state must first switch to another one.
			if (value == _currentMovementState) {
				return;
			}

			_currentMovementState = value;
			ProcessMovementStateChange(_currentMovementState);
		}
	}

	private void Awake()
	{
		_prevPos = transform.position;
	}

	// Use this for initialization
	private void Start()
	{
		_animation = GetComponent<tk2dAnimatedSprite>();

		// Random.Range with ints excludes the upper bound: 8 to 12 frames and 60 to 70 frames.
		_textureOrientationUpdateInterval = UnityEngine.Random.Range(8, 13);
		_outOfWorldCheckInterval = UnityEngine.Random.Range(60, 71);

		if (Application.loadedLevelName == "MainMenu")
		{
			Init(MovementState.MoveInMainMenu);
		}
		else
		{
			// Height of the second stair waypoint; a physics-driven jumper that comes to rest
			// below it counts as landed.
			_maxSleepPosY = Skyscraper.GetStairPath()[1].position.y;
		}
	}

	private void FixedUpdate()
	{
		if (IsDead) {
			return;
		}

		// Only applies in flight. Squared speeds of 0.15 or less mean the jumper has nearly
		// stopped; Reset makes it kinematic again before it walks away.
		if (rigidbody.isKinematic == false) {
			if (rigidbody.velocity.sqrMagnitude <= 0.15f
			    && rigidbody.angularVelocity.sqrMagnitude <= 0.15f
			    && transform.position.y < _maxSleepPosY) {
				Reset();
				CurrentMovementState = MovementState.MoveToGround;
			}
		}
	}

	private void Update()
	{
		if (IsDead) {
			_corpseRemovalCountdown -= Time.deltaTime;

			// Started once per death. With a 20 s countdown the fade waits 18 s and lasts 2 s, so
			// the sprite reaches zero alpha as the countdown expires.
			if (!_isFadingOut) {
				_isFadingOut = true;
				iTween.ValueTo(gameObject, iTween.Hash(
					"onupdate", "DeathFadeOutCallback", 
					"from", 1.0f, 
					"to", 0.0f, 
					"delay", CorpseRemovalDuration - CorpseFadeOutDuration,
					"time", CorpseFadeOutDuration,
					"easetype", iTween.EaseType.linear,
					"looptype", iTween.LoopType.none));
			}

			if (_corpseRemovalCountdown <= 0f) {
				ResetMeInJumperSpawner();
			}

			return;
		}

		if (Time.frameCount % _textureOrientationUpdateInterval == 0
		    && (rigidbody.isKinematic && !_isWaitingForJump)) {
			UpdateTextureOrientation();
		}

		if (Time.frameCount % _outOfWorldCheckInterval == 0
		    && !rigidbody.isKinematic) {
			// A flying jumper more than 200 units from the camera is marked dead and pooled at
			// once, with no corpse phase.
			if (Vector3.Distance(renderer.bounds.center, Camera.main.transform.position) > 200f) {
				IsDead = true;
				ResetMeInJumperSpawner();
			}
		}
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		if (IsDead) {
			return;
		}

		switch (collisionInfo.gameObject.tag) {
			case "RescueNet":
				// In EndlessSuicide, only the first net bounce per life adds motivation; Reset
				// clears the flag.
				if (!_alreadyProvidedMotivation
				    && GlobalData.CurrentGameMode == GameMode.EndlessSuicide) {
					FireMen.IncreaseMotivation(1f);
					_alreadyProvidedMotivation = true;
				}

				_animation.Play("Bounce");
				break;

			case "Floor":
				// Only a vertical impact force of at least 10.5 kills; softer floor contacts leave
				// the jumper to settle and be picked up by FixedUpdate.
				if (Mathf.Abs(collisionInfo.impactForceSum.y) >= MinImpactForceForDeath) {
					AudioController.Play("JumperHitsFloor");
					if (GlobalData.CurrentGameMode == GameMode.EndlessSuicide) {
						FireMen.DecreaseMotivation(1f);
					}
					rigidbody.isKinematic = true;
					iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 0.001f);

					// position at impact
					Vector3 pos = transform.position;
					// The corpse sits on top of the floor collider, lowered by up to 0.5 at
					// random.
					pos.y = collisionInfo.collider.bounds.max.y;
					pos.y -= UnityEngine.Random.Range(0f, 0.5f);
					// Example: y = -4.3 moves z by -0.43, so jumpers lying lower are drawn nearer
					// the camera.
					pos.z -= Mathf.Abs(pos.y) * 0.1f; // stack jumpers overlapping
					transform.position = pos;

					_animation.Play("Death");
					_animation.animationCompleteDelegate = DeathCompleteCallback;

					IsDead = true;
				}

				gameObject.layer = 8; // jumpers that touched the floor no longer interact with the rescue net
				break;
		}
	}

	/// <summary>
	/// Also reached through Activate when a jumper leaves the pool. The speed is redrawn between
	/// MinMovementSpeed and MaxMovementSpeed on each call; SuddenSuicide multiplies the working
	/// speed by 5, while _movementSpeedBase keeps the unscaled value for the main menu.
	/// </summary>
	public void Init(MovementState movementState)
	{
		_corpseRemovalCountdown = CorpseRemovalDuration;
		_movementSpeedBase = UnityEngine.Random.Range(MinMovementSpeed, MaxMovementSpeed);
		_movementSpeed = _movementSpeedBase;
		if (GlobalData.CurrentGameMode == GameMode.SuddenSuicide) {
			_movementSpeed *= 5f;
		}

		CurrentMovementState = movementState;
	}

	/// <summary>
	/// Target of the tweens' "oncomplete" callbacks, which pass the next state as
	/// "oncompleteparams".
	/// </summary>
	public void SetNextMovementState(MovementState nextMovementState)
	{
		CurrentMovementState = nextMovementState;
	}

	private void ProcessMovementStateChange(MovementState state)
	{
		switch (state) {
			case MovementState.Idle:
				// Do nothing
				break;

			case MovementState.JumpFromSkyscraper:
				StartCoroutine("JumpFromSkyscraper");
				break;

			case MovementState.MoveToEdgeOfSkyscraper:
				MoveToEdgeOfSkyscraper();
				break;

			case MovementState.MoveToGround:
				MoveToGround();
				break;

			case MovementState.MoveToSkyscraper:
				MoveToSkyscraper();
				break;

			case MovementState.MoveToSpawn:
				MoveToSpawn();
				break;

			case MovementState.UseStaircase:
				UseStaircase();
				break;

			case MovementState.MoveInMainMenu:
				MoveInMainMenu();
				break;
		}
	}

	private void MoveToSpawn()
	{
		Vector3 destPos = JumperSpawner.RightSpawnPos;
		// Heads for the closer off-screen spawn point, choosing the left one on a tie, and returns
		// to the pool on arrival.
		if (Vector3.Distance(transform.position, JumperSpawner.LeftSpawnPos)
			<= Vector3.Distance(transform.position, JumperSpawner.RightSpawnPos)) {
			destPos = JumperSpawner.LeftSpawnPos;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", destPos,
			"speed", _movementSpeed,
			"easetype", iTween.EaseType.easeInSine,
			"oncomplete", "ResetMeInJumperSpawner"));
	}

	private void MoveToSkyscraper()
	{
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", Skyscraper.GetEntrancePos(),
			"speed", _movementSpeed,
			"easetype", iTween.EaseType.easeInSine,
			"oncomplete", "SetNextMovementState",
			"oncompleteparams", MovementState.UseStaircase));
	}

	private void MoveToGround()
	{
		// Reaching this state alive counts as a rescue. FixedUpdate, the path shown here, calls
		// Reset first, which clears IsDead.
		if (!IsDead) {
			JumperSpawner.Instance.IncreaseSavedJumperCount();
		}

		// Keeps the landing x, returns to the spawn depth and drops to entrance height.
		// SuddenSuicide jumpers then leave the scene; the other modes send them round again.
		Vector3 destPos = transform.position;
		destPos.z = ZAtSpawn;
		destPos.y = Skyscraper.GetEntrancePos().y;

		MovementState followingState = MovementState.MoveToSkyscraper;
		if (GlobalData.CurrentGameMode == GameMode.SuddenSuicide) {
			followingState = MovementState.MoveToSpawn;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", destPos,
			"speed", _movementSpeed,
			"easetype", iTween.EaseType.easeInOutSine,
			"oncomplete", "SetNextMovementState",
			"oncompleteparams", followingState));
	}

	private void MoveToEdgeOfSkyscraper()
	{
		Transform[] staircase = Skyscraper.GetStairPath();
		// Places the jumper on the last stair waypoint directly. The pre-spawned jumpers from
		// JumperSpawner.Init start in this state.
		transform.position = staircase[staircase.Length - 1].position;

		Vector3 jumpTriggerPos;
		if (UnityEngine.Random.Range(0, 2) == 1) {
			jumpTriggerPos = Skyscraper.GetLeftJumpPos();
		} else {
			jumpTriggerPos = Skyscraper.GetRightJumpPos();
		}

		Vector3 destinationPos = transform.position;
		// Stops at a random x between the current position and the chosen jump point.
		destinationPos.x = UnityEngine.Random.Range(destinationPos.x, jumpTriggerPos.x);

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", destinationPos,
			"speed", _movementSpeed,
			"easetype", iTween.EaseType.easeInOutSine,
			"oncomplete", "SetNextMovementState",
			"oncompleteparams", MovementState.JumpFromSkyscraper));
	}

	private System.Collections.IEnumerator JumpFromSkyscraper()
	{
		_animation.Play("Idle");

		// In EndlessSuicide each jump shortens the spawner's jump and spawn intervals a little,
		// which speeds up the game.
		if (GlobalData.CurrentGameMode == GameMode.EndlessSuicide) {
			JumperSpawner.Instance.ReduceJumpInterval();
			JumperSpawner.Instance.ReduceSpawnTime();
		}

		Vector3 force = GetRandomizedJumpForce(MinJumpForce, MaxJumpForce);
		// A negative x force sends the jumper left, so the sprite is turned to face left.
		if (UnityEngine.Random.Range(0, 2) == 0) {
			force.x *= -1f;
			SetTextureOrientation(false);
		} else {
			SetTextureOrientation(true);
		}

		_isWaitingForJump = true;
		yield return new WaitForSeconds(0.25f);
		// Each read of JumpClearance clears the flag, so one grant lets only one waiting jumper
		// through.
		yield return StartCoroutine("WaitForJumpClearanceCoRoutine");
		_isWaitingForJump = false;

		Vector3 pos = transform.position;
		pos.z = ZAtSpawn - 0.1f; // always jump in front of the skyscraper
		transform.position = pos;

		// Physics takes over here. The velocity is zeroed so the VelocityChange force alone sets
		// the launch speed.
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(force, ForceMode.VelocityChange);

		_animation.Play("Jump");
		_animation.animationCompleteDelegate = JumpCompleteCallback;
	}

	private void UseStaircase()
	{
		transform.position = Skyscraper.GetEntrancePos(); // is now the start position on the skyscraper
		iTween.MoveTo(gameObject, iTween.Hash(
			"path", Skyscraper.GetStairPath(),
			"speed", _movementSpeed,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "SetNextMovementState",
			"oncompleteparams", MovementState.MoveToEdgeOfSkyscraper));
	}

	private void MoveInMainMenu()
	{
		// Uses the unscaled base speed, so the SuddenSuicide multiplier never applies in the menu.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", MainMenu.GetEndPos(),
			"speed", _movementSpeedBase,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "MainMenuMoveCompleteCallback"));
	}

	private void SetTextureOrientation(bool shouldBeRight)
	{
		// FlipX toggles, so _isXFlipped tracks the current state and prevents a double flip.
		if (shouldBeRight) {
			if (_isXFlipped) {
				_animation.FlipX();
				_isXFlipped = false;
			}
		} else {
			if (!_isXFlipped) {
				_animation.FlipX();
				_isXFlipped = true;
			}
		}
	}

	private void UpdateTextureOrientation()
	{
		if (IsDead) {
			return;
		}

		// Disable jitter by using a deadzone
		if (_prevPos.x > transform.position.x + 0.001f) {
			SetTextureOrientation(false);
		} else if (_prevPos.x < transform.position.x - 0.001f) {
			SetTextureOrientation(true);
		}

		_prevPos = transform.position;
	}

	private void ResetMeInJumperSpawner()
	{
		JumperSpawner.Instance.ResetJumper(gameObject);
	}

	private Vector3 GetRandomizedJumpForce(Vector2 min, Vector2 max)
	{
		return new Vector3(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y), 0f);
	}

	private System.Collections.IEnumerator WaitForJumpClearanceCoRoutine()
	{
		while (!JumperSpawner.JumpClearance) {
			yield return new WaitForSeconds(0.05f);
		}
	}

	private void MainMenuMoveCompleteCallback()
	{
		transform.position = MainMenu.GetStartPos();

		// Going through Idle first makes the setter treat MoveInMainMenu as a new state again;
		// without it the loop would stop after one pass.
		CurrentMovementState = MovementState.Idle;
		Init(MovementState.MoveInMainMenu);
	}

	private void DeathFadeOutCallback(float alpha)
	{
		// Has no effect once Reset has cleared _isFadingOut, so a reused jumper keeps full alpha.
		if (_isFadingOut) {
			Color c = _animation.color;
			c.a = alpha;
			_animation.color = c;
		}
	}

	private void DeathCompleteCallback(tk2dAnimatedSprite sprite, int clipId)
	{
		_animation.animationCompleteDelegate = null;
	}

	private void JumpCompleteCallback(tk2dAnimatedSprite sprite, int clipId)
	{
		_animation.Play("Fall");
		_animation.animationCompleteDelegate = null;
	}

	/// <summary>
	/// Reached through the pool's "Reset" message and from FixedUpdate. Layer 10 keeps live jumpers
	/// apart from corpses, which are on layer 8.
	/// </summary>
	private void Reset()
	{
		rigidbody.isKinematic = true;
		iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 0.001f);
		_alreadyProvidedMotivation = false;
		gameObject.layer = 10; // cannot be killed by falling on top of another jumper

		// The pool entry's constructor sends "Reset" before Start has fetched _animation, so it
		// can still be null here.
		if (_animation != null) {
			_animation.Play("Walk");
			_animation.animationCompleteDelegate = null;
			Color color = _animation.color;
			color.a = 1f;
			_animation.color = color;
		}

		IsDead = false;
		_corpseRemovalCountdown = CorpseRemovalDuration;
		_isFadingOut = false;
	}

	// Called when the game object is taken from the pool
	private void Activate()
	{
		// Setting Idle means the state the spawner assigns next always counts as a change, even if
		// it matches the jumper's last state.
		Init(MovementState.Idle);
	}
}
