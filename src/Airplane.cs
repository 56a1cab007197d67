/*
 * Waits a random 60 to 120 seconds, then moves the plane each frame along its negative right axis.
 * When it comes within 3 units above the top of the street collider, it scales up by a tween,
 * plays the explosion clip and sound, and destroys itself once that animation ends. _didExplode
 * keeps the countdown from restarting the fall or triggering a second explosion.
 */
using UnityEngine;

public class Airplane : MonoBehaviour {
	public Collider StreetCollider;
	
	private const float MinDelay = 60.0f;
	private const float MaxDelay = 120.0f;
	
	private tk2dAnimatedSprite _animation;
	private bool _shouldBeFalling = false;
	private float _countDown;
	private bool _didExplode = false;

	// Use this for initialization
	void Start () {
		iTween.Init(this.gameObject);
		
		this._animation = this.GetComponent<tk2dAnimatedSprite>();
		this._countDown = Random.Range(MinDelay, MaxDelay);
	}
	
	public void StartFalling()
	{
		_shouldBeFalling = true;
	}
	
	private bool CheckForCrash()
	{
		bool res = false;
		if (this.transform.position.y <= this.StreetCollider.bounds.max.y + 3.0f)
		{
			res = true;
		}
		return res;
	}
	
	private void Explode()
	{
		iTween.ScaleBy(this.gameObject, new Vector3(4.0f, 5.0f, 5.0f), 0.5f);
		
		this._animation.Play("Plane_Explosion");
		this._animation.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.ExplosionCompleteCallback);
		
		AudioController.Play ("Explosion");
		
		this._shouldBeFalling = false;
		this._didExplode = true;
	}
	
	private void ExplosionCompleteCallback(tk2dAnimatedSprite sprite, int clipId)
	{
		this._animation.animationCompleteDelegate = null;
		Destroy(this.gameObject);
	}
	
	private void Fall()
	{
		Vector3 pos = this.transform.position;
		// Moves 6 world units per second along the plane's facing, so a rotated plane falls
		// diagonally.
		pos -= (this.transform.right) * Time.deltaTime * 6.0f;
		this.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		this._countDown -= Time.deltaTime;
		if (!_didExplode && !_shouldBeFalling && this._countDown <= 0)
		{
			StartFalling();
		}
		
		if (this._shouldBeFalling)
		{
			this.Fall();
		}
		
		// The crash test runs only every fifth frame, so the plane can dip a little past the
		// 3-unit margin before it explodes.
		if (Time.frameCount % 5 == 0 && !_didExplode && this.CheckForCrash())
		{
			this.Explode();
		}
	}
}
