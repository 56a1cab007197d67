/*
 * Runs a police sprite across the screen with a siren after a random 20 to 60 s delay, and resets
 * it once it has crossed. Reset is the shared restart point for the start position, a new delay
 * and the flags.
 */
using UnityEngine;

public class Police : MonoBehaviour
{
	private const float MinDelay = 20f;
	private const float MaxDelay = 60f;

	private float _countDown;

	private bool _shouldBeDriving;
	private Vector3 _startPos;
	private Vector3 _minMovementPos;
	private Vector3 _maxMovementPos;

	private Bounds _cameraBounds;

	private bool _wasOnScreen;

	// Use this for initialization
	private void Start()
	{
		_startPos = transform.position;
		_cameraBounds = GlobalData.GetOrthographicMainCameraBounds();

		Reset();
	}

	public void StartDriving()
	{
		_shouldBeDriving = true;
		AudioController.Play("Siren");
	}

	private void Drive()
	{
		Vector3 pos = transform.position;
		// Moves along -transform.right at 10 units per second.
		pos -= transform.right * Time.deltaTime * 10f;
		transform.position = pos;
	}

	private bool IsOnScreen()
	{
		bool result = false;
		// Overlap in x only, with a 15-unit margin on each side, so the car counts as on screen
		// slightly before it enters and after it leaves.
		if (renderer.bounds.max.x + 15f > _cameraBounds.min.x &&
				renderer.bounds.min.x - 15f < _cameraBounds.max.x)
		{
			result = true;
		}

		return result;
	}

	// Update is called once per frame
	private void Update()
	{
		_countDown -= Time.deltaTime;
		if (!_shouldBeDriving
			&& _countDown <= 0f)
		{
			StartDriving();
		}

		if (_shouldBeDriving)
		{
			Drive();
		}

		// Checked every 20 frames. The car must have been on screen once before leaving counts, so
		// its start position off screen does not trigger an immediate reset.
		if (Time.frameCount % 20 == 0)
		{
			bool isOnScreen = IsOnScreen();
			if (!_wasOnScreen
				&& isOnScreen)
			{
				_wasOnScreen = true;
			}
			else if (_wasOnScreen
				&& !isOnScreen)
			{
				AudioController.Stop("Siren", 4f);
				Reset();
			}
		}
	}

	private void Reset()
	{
		_wasOnScreen = false;
		_shouldBeDriving = false;
		transform.position = _startPos;
		_countDown = Random.Range(MinDelay, MaxDelay);
	}
}
