/*
 * Copies the building's inspector transforms into static fields on Awake. Other code can then read
 * the stair path, jump points, entrance and position without a reference to the building. The
 * getters return the values of whichever instance woke last, and zero or null before any Awake.
 */
using UnityEngine;

public class Skyscraper : MonoBehaviour
{
	public Transform[] StairPath;
	public Transform LeftJumpTransform;
	public Transform RightJumpTransform;
	public Transform EntranceTransform;
	
	private static Transform[] _stairPath;
	private static Vector3 _leftJumpPos;
	private static Vector3 _rightJumpPos;
	private static Vector3 _entrancePos;
	private static Vector3 _pos;
	
	
	
	private void Awake()
	{
		_stairPath = StairPath;
		_leftJumpPos = LeftJumpTransform.position;
		_rightJumpPos = RightJumpTransform.position;
		_entrancePos = EntranceTransform.position;

		_pos = transform.position;
	}
	
	public static Vector3 GetPos()
	{
		return _pos;
	}
	
	public static Transform[] GetStairPath()
	{
		return _stairPath;
	}
	
	public static Vector3 GetLeftJumpPos()
	{
		return _leftJumpPos;
	}
	
	public static Vector3 GetRightJumpPos()
	{
		return _rightJumpPos;
	}
	
	public static Vector3 GetEntrancePos()
	{
		return _entrancePos;
	}
}
