// Small working replacement for the iTween library: each tween is a component on its object, so it
// runs in game time and only while its object is active. A new tween replaces the running one of
// the same kind on that object.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutSine,
		easeInOutSine
	}

	/// <summary>
	/// The looptype argument is never read here, so every tween runs once; iTween itself repeats
	/// loop and pingPong tweens.
	/// </summary>
	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private string _kind;
	private Hashtable _args;
	private float _delay;
	private float _time;
	private float _elapsed;
	private bool _begun;
	private bool _done;
	private Vector3[] _points;
	private Vector3 _from;
	private Vector3 _to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void Init(GameObject target)
	{
	}

	/// <summary>
	/// Moves to "position" or along "path" (Transforms), at "speed" or in "time"; sends
	/// "oncomplete" with "oncompleteparams" to the object when it arrives.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	/// <summary>
	/// Called every frame: moves toward "position", there in about "time" seconds.
	/// </summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		Vector3 goal = (Vector3)args["position"];
		float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		float step = time > 0f ? Mathf.Clamp01(Time.deltaTime * 3f / time) : 1f;
		target.transform.position = Vector3.Lerp(target.transform.position, goal, step);
	}

	/// <summary>
	/// Sends "onupdate" with the value running from "from" to "to" in "time", after "delay".
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args);
	}

	public static void ScaleBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "scale", Hash("amount", amount, "time", time));
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, "rotate", Hash("rotation", rotation, "time", time));
	}

	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running._kind == kind && !running._done)
			{
				running._done = true;
				Destroy(running);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._args = args;
		tween._delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
	}

	private void Begin()
	{
		_begun = true;
		_time = _args.ContainsKey("time") ? System.Convert.ToSingle(_args["time"]) : 1f;
		switch (_kind)
		{
			case "move":
				List<Vector3> points = new List<Vector3>();
				points.Add(transform.position);
				if (_args.ContainsKey("path"))
				{
					foreach (Transform point in (Transform[])_args["path"])
					{
						points.Add(point.position);
					}
				}
				else
				{
					points.Add((Vector3)_args["position"]);
				}
				_points = points.ToArray();
				if (_args.ContainsKey("speed"))
				{
					float speed = System.Convert.ToSingle(_args["speed"]);
					_time = speed > 0f ? PathLength() / speed : 0f;
				}
				break;
			case "value":
				_from = new Vector3(System.Convert.ToSingle(_args["from"]), 0f, 0f);
				_to = new Vector3(System.Convert.ToSingle(_args["to"]), 0f, 0f);
				break;
			case "scale":
				_from = transform.localScale;
				_to = Vector3.Scale(_from, (Vector3)_args["amount"]);
				break;
			case "rotate":
				_from = transform.eulerAngles;
				_to = (Vector3)_args["rotation"];
				break;
		}
	}

	private float PathLength()
	{
		float length = 0f;
		for (int i = 1; i < _points.Length; i++)
		{
			length += Vector3.Distance(_points[i - 1], _points[i]);
		}
		return length;
	}

	private Vector3 PointOnPath(float fraction)
	{
		float remaining = PathLength() * fraction;
		for (int i = 1; i < _points.Length; i++)
		{
			float segment = Vector3.Distance(_points[i - 1], _points[i]);
			if (remaining <= segment && segment > 0f)
			{
				// Path points are joined by straight segments at even speed; iTween itself moves
				// along a curved spline through them.
				return Vector3.Lerp(_points[i - 1], _points[i], remaining / segment);
			}
			remaining -= segment;
		}
		return _points[_points.Length - 1];
	}

	private float Ease(float t)
	{
		// With no easetype the default is easeInOutSine, where iTween itself defaults to
		// easeOutExpo.
		EaseType ease = _args.ContainsKey("easetype") ? (EaseType)_args["easetype"] : EaseType.easeInOutSine;
		switch (ease)
		{
			case EaseType.easeInSine:
				return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaseType.easeOutSine:
				return Mathf.Sin(t * Mathf.PI * 0.5f);
			case EaseType.easeInOutSine:
				return -(Mathf.Cos(Mathf.PI * t) - 1f) * 0.5f;
			default:
				return t;
		}
	}

	private void Update()
	{
		if (_done)
		{
			return;
		}
		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
			return;
		}
		if (!_begun)
		{
			Begin();
		}
		_elapsed += Time.deltaTime;
		float t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
		float e = Ease(t);
		switch (_kind)
		{
			case "move":
				transform.position = PointOnPath(e);
				break;
			case "value":
				SendMessage((string)_args["onupdate"], _from.x + (_to.x - _from.x) * e);
				break;
			case "scale":
				transform.localScale = Vector3.Lerp(_from, _to, e);
				break;
			case "rotate":
				// Lerps raw Euler angles, so a turn from 350 to 10 degrees goes back through 340
				// degrees; iTween itself takes the shorter way round.
				transform.eulerAngles = Vector3.Lerp(_from, _to, e);
				break;
		}
		if (t >= 1f)
		{
			_done = true;
			Destroy(this);
			if (_args.ContainsKey("oncomplete"))
			{
				gameObject.SendMessage((string)_args["oncomplete"], _args["oncompleteparams"]);
			}
		}
	}
}
