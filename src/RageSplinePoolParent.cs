using UnityEngine;

public class RageSplinePoolParent : MonoBehaviour {
	
	private RageGroup _rageGroupScript;
	
	private int _randomFrame;

	// Use this for initialization
	void Start () {
		_rageGroupScript = gameObject.GetComponent<RageGroup>();
		
		// The refresh interval is 250 to 350 frames; Range with ints excludes the upper bound,
		// hence 351.
		_randomFrame = Random.Range(250, 351);
	}
	
	// Update is called once per frame
	void Update () {
		// Frame-count modulo is used, so the first refresh can come sooner than the interval after
		// Start.
		if (Time.frameCount % _randomFrame == 0)
		{
			_rageGroupScript.UpdatePathList();
			_randomFrame = Random.Range(250, 351);
		}
	}
}
