/*
 * Copies the start and end markers into statics so jumpers can read them without a reference to
 * this component.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Transform StartPos;
	public Transform EndPos;

	private static Vector3 _startPos;
	private static Vector3 _endPos;

	private void Awake()
	{
		_startPos = StartPos.position;
		_endPos = EndPos.position;
	}

	public static Vector3 GetStartPos()
	{
		return _startPos;
	}

	public static Vector3 GetEndPos()
	{
		return _endPos;
	}
}
