/*
 * Controls the flow of jumpers: one pool per JumperType, spawning on a timer from a fixed budget,
 * and a shared clearance flag that spaces jumps out. Game-mode settings chosen in Init set pool
 * sizes, cleanup rates and timings. Jumpers call back into Instance to report rescues, speed up
 * the game and return themselves; in EndlessSuicide every return adds one to the spawn budget, so
 * jumpers keep circulating.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumperSpawner : MonoBehaviour
{
	private const int ForwardJumperCount = 6;

	public static JumperSpawner Instance;

	public Transform SkyscraperEntrance;
	public JumperType[] JumperTypes;
	public GameObject[] JumperPrefabs;
	/// <summary>
	/// Filled from JumperTypes and JumperPrefabs, matched by index, so the two arrays must line up;
	/// a repeated type makes Add throw.
	/// </summary>
	private SortedList<JumperType, GameObjectPool> _jumperPools;
	private static bool _jumpClearance;

	private float _spawnTime;
	private float _spawnCountdown;
	/// <summary>
	/// Number of spawns still owed.
	/// </summary>
	private int _waitingForSpawn;
	private float _jumpInterval;
	private float _jumpClearanceCountdown;

	private float _jumpIntervalReductionFactor;
	private float _spawnTimeReductionFactor;

	public static Vector3 LeftSpawnPos { get; private set; }
	public static Vector3 RightSpawnPos { get; private set; }
	public static int MaxSpawnCount { get; private set; }

	public static bool JumpClearance
	{
		get
		{
			bool value = _jumpClearance;
			// Reading the property clears the flag, so only one jumper per grant receives true.
			// Update checks the field directly to avoid using up the grant.
			_jumpClearance = false;
			return value;
		}
		private set
		{
			_jumpClearance = value;
		}
	}

	public static int SavedJumperCount { get; private set; }

	// Use this for initialization
	public void Start() {
		Instance = this;
		Init();
	}

	private void Init()
	{
		_jumperPools = new SortedList<JumperType, GameObjectPool>();
		float keepFreeAtCleanUpPercentage = 0.2f;
		float cleanUpPercentage = 0.25f;
		int initialPoolSize;
		switch (GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				initialPoolSize = 7;
				break;

			case GameMode.SuddenSuicide:
				initialPoolSize = 15;
				keepFreeAtCleanUpPercentage = 0.25f;
				// SuddenSuicide uses a cleanup share of 1, so trimming starts only when every
				// entry is free, and then removes all but a quarter.
				cleanUpPercentage = 1f;
				break;

			default:
				initialPoolSize = 7;
				break;
		}
		for (int i = 0; i < JumperTypes.Length; i++)
		{
			_jumperPools.Add(JumperTypes[i],
				new GameObjectPool(JumperPrefabs[i],
					initialPoolSize,
					keepFreeAtCleanUpPercentage: keepFreeAtCleanUpPercentage,
					cleanUpPercentage: cleanUpPercentage));
		}

		switch (GlobalData.CurrentGameMode)
		{
			case GameMode.EndlessSuicide:
				MaxSpawnCount = 100; // Defines max alive at once (notice that dead jumpers are still alive)
				_spawnTime = 2f;
				_jumpIntervalReductionFactor = 0.995f;
				_spawnTimeReductionFactor = 0.995f;
				_jumpInterval = 1.0f;
				break;

			case GameMode.SuddenSuicide:
				MaxSpawnCount = 100;
				_spawnTime = 0.1f;
				_jumpInterval = 0.25f;
				break;

			default:
				MaxSpawnCount = 100;
				_spawnTime = 0.01f;
				_jumpInterval = 0.25f;
				break;
		}
		// Instance is set in Start before Init, so jumpers spawned here can already reach the
		// spawner.
		_waitingForSpawn = MaxSpawnCount;

		SavedJumperCount = 0;

		_jumpClearance = true;

		SetSpawnPositions();

		if (GlobalData.CurrentGameMode == GameMode.EndlessSuicide)
		{
			// Pre spawns
			for (int i = 0; i < ForwardJumperCount / 4f; i++)
			{
				SpawnJumper(Jumper.MovementState.UseStaircase);
				_waitingForSpawn--;
			}
			for (int i = 0; i < ForwardJumperCount * 3f / 4f; i++)
			{
				SpawnJumper(Jumper.MovementState.MoveToEdgeOfSkyscraper);
				_waitingForSpawn--;
			}
		}
	}

	public void IncreaseSavedJumperCount()
	{
		SavedJumperCount++;
	}

	private void SetSpawnPositions()
	{
		Vector3 pos = SkyscraperEntrance.position;
		if (JumperPrefabs[0] != null)
		{
			GameObject go = (GameObject)Instantiate(JumperPrefabs[0]);
			// Half the view width plus one jumper width, measured on a temporary clone. Example:
			// aspect 1.5 and size 10 put the right spawn at x = 15 plus that width; the left spawn
			// mirrors it.
			pos.x = Camera.main.aspect * Camera.main.orthographicSize + go.collider.bounds.size.x;
			Destroy(go);

			RightSpawnPos = pos;
			pos.x *= -1f;
			LeftSpawnPos = pos;
		}
	}

	// Update is called once per frame
	public void Update()
	{
		if (_waitingForSpawn > 0)
		{
			// _spawnCountdown starts at 0, so the first spawn happens on the first frame.
			_spawnCountdown -= Time.deltaTime;
			if (_spawnCountdown <= 0f)
			{
				_spawnCountdown = _spawnTime;
				SpawnJumper(Jumper.MovementState.MoveToSkyscraper);

				_waitingForSpawn--;
			}
		}

		if (!_jumpClearance)
		{
			_jumpClearanceCountdown -= Time.deltaTime;
			if (_jumpClearanceCountdown <= 0f)
			{
				// A new grant arrives _jumpInterval seconds after the previous one was consumed.
				JumpClearance = true;
				_jumpClearanceCountdown = _jumpInterval;
			}
		}
	}

	public void SpawnJumper(Jumper.MovementState initialMovementState)
	{
		GameObject jumperGO = GetRandomFreeJumper();
		SetRandomizedSpawnPosition(jumperGO);

		Jumper jumper = jumperGO.GetComponent<Jumper>();
		jumper.SetNextMovementState(initialMovementState);
	}

	public void ReduceJumpInterval()
	{
		// At 0.995 per jump, 100 jumps bring an interval of 1.0 s down to about 0.61 s.
		_jumpInterval *= _jumpIntervalReductionFactor;
		if (_jumpInterval < 0f)
		{
			_jumpInterval = 0f;
		}
	}

	public void ReduceSpawnTime()
	{
		_spawnTime *= _spawnTimeReductionFactor;
		if (_spawnTime < 0f)
		{
			_spawnTime = 0f;
		}
	}

	public int GetTotalJumperCount()
	{
		int result = 0;
		foreach (GameObjectPool pool in _jumperPools.Values)
		{
			result += pool.Count;
		}

		return result;
	}

	public int GetActiveJumperCount()
	{
		int result = 0;
		foreach (GameObjectPool pool in _jumperPools.Values)
		{
			result += pool.CountActive;
		}

		return result;
	}

	public int GetActiveAndAliveJumperCount()
	{
		// Counts entries in use, then subtracts those whose jumper is dead.
		int result = GetActiveJumperCount();

		foreach (GameObjectPool pool in _jumperPools.Values)
		{
			foreach (IPoolObject<GameObject> obj in pool.GetReadOnlyPoolList())
			{
				if (obj.IsFree())
				{
					continue;
				}

				Jumper jumper = obj.GetObject().GetComponent<Jumper>();
				if (jumper.IsDead)
				{
					result--;
				}
			}
		}

		return result;
	}

	private void SetRandomizedSpawnPosition(GameObject jumperGO)
	{
		if (jumperGO == null)
		{
			return;
		}

		if (Random.Range(0, 2) == 1)
		{
			jumperGO.transform.position = RightSpawnPos;
		}
		else
		{
			jumperGO.transform.position = LeftSpawnPos;
		}

		Jumper jumper = jumperGO.GetComponent<Jumper>();
		jumper.ZAtSpawn = jumperGO.transform.position.z;
	}

	private GameObject GetRandomFreeJumper()
	{
		JumperType randJumpType = GetRandomJumperType();
		// The chosen type's pool grows when it has no free jumper.
		return _jumperPools[randJumpType].GetFreeObject();
	}

	public void ResetJumper(GameObject jumperGO)
	{
		Jumper jumper = jumperGO.GetComponent<Jumper>();
		// The jumper's Type selects the pool, so it must match the type it was spawned under;
		// unknown objects are ignored by ResetObject.
		_jumperPools[jumper.Type].ResetObject(jumperGO);

		if (GlobalData.CurrentGameMode == GameMode.EndlessSuicide) {
			_waitingForSpawn++;
		}
	}

	private JumperType GetRandomJumperType()
	{
		return JumperTypes[Random.Range(0, JumperTypes.Length)];
	}
}
