/*
 * Loops a cloud sprite across the screen. Each pass picks a random scale and height, places the
 * cloud just past the right edge of the orthographic camera view, and tweens it linearly at a
 * random speed to the mirrored x on the left. When the tween completes, Init runs again. On the
 * first pass only, the cloud starts at a random x along that path instead of at the edge.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	public float MinY;
	public float MaxY;
	
	public float MinWidth;
	public float MaxWidth;
	public float MinHeight;
	public float MaxHeight;
	
	public float MinSpeed;
	public float MaxSpeed;
	
	private tk2dSprite _sprite;
	
	private Vector3 _startPos;
	private Vector3 _finishPos;
	
	private bool _firstInit;

	// Use this for initialization
	void Start () {
		this._sprite = this.GetComponent<tk2dSprite>();
		this._firstInit = true;
		
		this.Init ();
	}
	
	private void Init()
	{
		this.RandomizeScale();
		this.RandomizeYPos();
		this.CalculateStartAndFinishPos();
		
		this.transform.position = this._startPos;
		
		if (this._firstInit)
		{
			this._firstInit = false;
			this.RandomizeXPos();
		}
		
		// Do Flying Motion
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"oncomplete", "OnMovementCompleteCallback",
			"position", this._finishPos,
			"speed", Random.Range(this.MinSpeed, this.MaxSpeed),
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.none));
	}
	
	private void RandomizeScale()
	{
		Vector3 scale = this._sprite.scale;
		scale.x = Random.Range(this.MinWidth, this.MaxWidth);
		scale.y = Random.Range(this.MinHeight, this.MaxHeight);
		this._sprite.scale = scale;
	}
	
	private void RandomizeYPos()
	{
		Vector3 pos = this.transform.localPosition;
		pos.y = Random.Range(this.MinY, this.MaxY);
		this.transform.localPosition = pos;
	}
	
	private void RandomizeXPos()
	{
		Vector3 pos = this._startPos;
		pos.x = Random.Range(this._startPos.x, this._finishPos.x);
		this.transform.position = pos;
	}
	
	private void CalculateStartAndFinishPos()
	{
		Bounds bounds = GlobalData.GetOrthographicMainCameraBounds();
		
		this._startPos = this.transform.position;
		// Half the sprite width beyond the view edge keeps the whole cloud off-screen at the
		// start.
		this._startPos.x = bounds.max.x + this._sprite.GetBounds().size.x * 0.5f;
		
		this._finishPos = this._startPos;
		// Negating x mirrors the start about x = 0, which relies on the camera view being centred
		// there; for example, a start x of 12 gives a finish x of -12.
		this._finishPos.x *= -1;
	}
	
	private void OnMovementCompleteCallback()
	{
		this.Init();
	}
}
