/*
 * Splash screen that starts the menu music and rain if they are not already playing. It loads
 * MainMenu after five real-time seconds or on any key or click.
 */
using UnityEngine;

public class SkunkLogo : MonoBehaviour 
{
	private const float Duration = 5f;
	
	private float _startTime;
	
	private bool _isLoading;
	
	void Start()
	{
		_startTime = Time.realtimeSinceStartup;
		
		_isLoading = false;
		
		if (!AudioController.IsPlaying("MainMenu"))
		{
			AudioController.PlayMusic("MainMenu");
		}
		
		if (!AudioController.IsPlaying("Rain"))
		{
			AudioController.Play("Rain");
		}
	}
	
	void Update()
	{
		if (!_isLoading)
		{
			if (Time.realtimeSinceStartup >= (_startTime + Duration) || (Input.anyKeyDown || Input.GetMouseButtonDown(0)))
			{
				// Set first so that LoadLevel is requested only once.
				_isLoading = true;
				GlobalData.Instance.LoadLevel("MainMenu", true);
			}
		}
	}
	
}
